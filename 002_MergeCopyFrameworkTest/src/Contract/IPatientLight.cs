using System;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Same property name as IPatientFusion, but typed int.
    /// </summary>
    public interface IPatientLight : IMergeableCopy<Guid>
    {
        int Sexe { get; set; }
    }

    /// <summary>
    /// Inherits the Guid key and Sexe from IPatientLight.
    /// </summary>
    public interface IPatientVenue : IPatientLight
    {
        string Nom { get; set; }
    }
}
