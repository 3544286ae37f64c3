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
    /// Generic form naming the address type; it adds no member to IPatientLight.
    /// </summary>
    public interface IPatientLight<TAdresse> : IPatientLight
    {
    }

    /// <summary>
    /// Inherits the Guid key and Sexe from IPatientLight.
    /// </summary>
    public interface IPatientVenue : IPatientLight
    {
        string Nom { get; set; }
    }
}
