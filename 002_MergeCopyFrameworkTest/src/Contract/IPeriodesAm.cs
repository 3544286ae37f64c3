/*
 * Period contract with one Nom string, extending IMergeableCopy over Guid.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IPeriodesAm : IMergeableCopy<Guid>
    {
        string Nom { get; set; }
    }
}
