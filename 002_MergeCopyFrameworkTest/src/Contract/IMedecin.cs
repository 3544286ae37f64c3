using System;
using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so other contracts can constrain on IMedecin alone.
    /// </summary>
    public interface IMedecin : IMergeableCopy<Guid>
    {
        string Nom { get; set; }
    }

    /// <summary>
    /// Billing situations point back to a doctor, forming a two-way relation.
    /// </summary>
    public interface IMedecin<TCollectionSf, TSF> : IMedecin
        where TCollectionSf : ICollection<TSF>
        where TSF : ISituationFacturation
    {
        TCollectionSf SituationFacturations { get; set; }
    }

    /// <summary>
    /// Configuration doctor: the same contract as IMedecin under its own name.
    /// </summary>
    public interface IMedecinConfig : IMedecin
    {
    }
}
