using System;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so ISociete can constrain its favourite contact on IContact alone.
    /// </summary>
    public interface IContact : IMergeableCopy<Guid>
    {
    }

    /// <summary>
    /// TSexe is unconstrained here, unlike ICompose2, which requires ISexe.
    /// </summary>
    public interface IContact<TAdresse, TSexe, TSociete> : IContact
        where TAdresse : IAdresse
        where TSociete : ISociete
    {
        string Nom { get; set; }
        TAdresse Adresse { get; set; }
        TSexe Sexe { get; set; }
        /// <summary>
        /// Back-reference to the owning company, so contact and company can refer to each other.
        /// </summary>
        TSociete SocieteParent { get; set; }
    }
}
