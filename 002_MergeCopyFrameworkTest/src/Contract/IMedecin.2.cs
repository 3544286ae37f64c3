using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Billing situations point back to a doctor, forming a two-way relation.
    /// </summary>
    public interface IMedecin<TCollectionSf, TSF> : IMedecin
        where TCollectionSf : ICollection<TSF>
        where TSF : ISituationFacturation
    {
        TCollectionSf SituationFacturations { get; set; }
    }
}
