using System;
using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so ISalle can constrain its site on ISite alone.
    /// </summary>
    public interface ISite : IMergeableCopy<Guid>
    {
    }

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
