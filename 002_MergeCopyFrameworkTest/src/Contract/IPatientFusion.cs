/*
 * Contract holding Sexe as a string, unlike the int Sexe of IPatientLight.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IPatientFusion : IMergeableCopy<Guid>
    {
        string Sexe { get; set; }
    }
}
