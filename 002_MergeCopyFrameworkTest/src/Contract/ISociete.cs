using System;
using System.Collections.Generic;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so IContact can constrain its parent company on ISociete alone.
    /// </summary>
    public interface ISociete : IMergeableCopy<Guid>
    {
    }

    /// <summary>
    /// Company links banks, an address and a favourite contact.
    /// </summary>
    public interface ISociete<TCollectionBanque, TBanque, TAdresse, TContact> : ISociete
        where TCollectionBanque : ICollection<TBanque>
        where TBanque : IBanque
        where TAdresse : IAdresse
        where TContact : IContact
    {
        string Nom { get; set; }
        TCollectionBanque Banques { get; set; }
        TAdresse Adresse { get; set; }
        /// <summary>
        /// The contact's SocieteParent can refer back to this company, so the two may reference
        /// each other.
        /// </summary>
        TContact ContactFavori { get; set; }
    }
}
