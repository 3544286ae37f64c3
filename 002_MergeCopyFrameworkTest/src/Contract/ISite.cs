using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Holds the rooms whose Site refers back to this site.
    /// </summary>
    public interface ISite<TCollectionSalle, TSalle> : ISite
        where TCollectionSalle : ICollection<TSalle>
        where TSalle : ISalle
    {
        TCollectionSalle Salles { get; set; }
    }
}
