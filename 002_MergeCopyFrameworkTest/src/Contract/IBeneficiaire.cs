/*
 * Beneficiary contract holding a label and three period collections, each typed by its own generic
 * pair, so implementers choose the concrete collection classes while each element type stays
 * constrained to IPeriodesAmo, IPeriodesAmc or IPeriodesAm.
 */
using System.Collections.Generic;
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IBeneficiaire<TCollectionPeriodesAmos, TPeriodesAmo, TCollectionPeriodesAmcs, TPeriodesAmc, TCollectionPeriodesAm, TPeriodesAm> : IMergeableCopy<Guid>
        where TCollectionPeriodesAmos : ICollection<TPeriodesAmo>
        where TPeriodesAmo : IPeriodesAmo
        where TCollectionPeriodesAmcs : ICollection<TPeriodesAmc>
        where TPeriodesAmc : IPeriodesAmc
        where TCollectionPeriodesAm : ICollection<TPeriodesAm>
        where TPeriodesAm : IPeriodesAm
    {
         string Libelle { get; set; }
         TCollectionPeriodesAmos PeriodesAmos { get; set; }
         TCollectionPeriodesAmcs PeriodesAmcs { get; set; }
         TCollectionPeriodesAm PeriodesAms { get; set; }
    }
}
