using System;
using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so other contracts can constrain on IBanque alone.
    /// </summary>
    public interface IBanque : IMergeableCopy<Guid>
    {
        string Code { get; set; }
        string Libelle { get; set; }
    }

    /// <summary>
    /// Generic form lets tests choose the concrete collection and address types, constrained to
    /// ICollection of IAdresse.
    /// </summary>
    public interface IBanque<TCollectionAdresses, TAdresse> : IBanque
        where TCollectionAdresses : ICollection<TAdresse>
        where TAdresse : IAdresse
    {
        TCollectionAdresses Adresses { get; set; }
    }
}
