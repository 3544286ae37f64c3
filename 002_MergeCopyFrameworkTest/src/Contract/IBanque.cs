using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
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
