/*
 * Contract exposing a Salles collection whose element type must implement ISalle.
 */
using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    public interface ICompose3<TCollectionSalle, TSalle> where TCollectionSalle : ICollection<TSalle> where TSalle : ISalle
    {
        TCollectionSalle Salles { get; set; }
    }
}
