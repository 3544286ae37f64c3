using System;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so IMedecin can constrain its billing situations on ISituationFacturation alone.
    /// </summary>
    public interface ISituationFacturation : IMergeableCopy<Guid>
    {
    }

    /// <summary>
    /// Back-reference to the doctor that owns this billing situation.
    /// </summary>
    public interface ISituationFacturation<TMedecin> : ISituationFacturation
        where TMedecin : IMedecin
    {
        TMedecin Medecin { get; set; }
    }
}
