/*
 * A second set of data classes implements the same contract interfaces with B-prefixed types.
 * BBase gives each instance a newly generated Guid merge key, while BSexe uses a plain int key.
 * Unlike their A-side counterparts, BBanque and BSociete have no constructors that create lists,
 * so Adresses and Banques stay null until they are assigned.
 */
using System;
using MergeCopyFramework.Test.Contract;

using System.Collections.Generic;
using MergeCopyFramework;
using ICollection = System.Collections.ICollection;

namespace MergeCopyFramework.Test.DomaineB
{
    public abstract class BBase : IMergeableCopy<Guid>
    {
        public Guid MergeId
        {
            get { return _mergeId; }
            set { _mergeId = value; }
        }

        private Guid _mergeId = Guid.NewGuid();
    }

    public class BAdresse : BBase, IAdresse, ICommonContract
    {
        public string Rue { get; set; }

        public string CodePostale { get; set; }

        public string Ville { get; set; }

        /// <summary>
        /// An int Age sits where the A-side address has a string Code, so the two address classes
        /// do not have identical members.
        /// </summary>
        public int Age { get; set; }
    }

    public class BBanque : BBase, IBanque<List<BAdresse>, BAdresse>
    {
        public string Code { get; set; }

        public string Libelle { get; set; }

        public List<BAdresse> Adresses { get; set; }
    }

    public class BContact : BBase, IContact<BAdresse, BSexe, BSociete>
    {
        public string Nom { get; set; }

        public BAdresse Adresse { get; set; }

        public BSexe Sexe { get; set; }

        public BSociete SocieteParent { get; set; }
    }

    public class BSexe : ISexe, IMergeableCopy<int>
    {
        public int MergeId { get; set; }

        public string Libelle { get; set; }
    }

    public class BSociete : BBase, ISociete<List<BBanque>, BBanque, BAdresse, BContact>
    {
        public string Nom { get; set; }

        public List<BBanque> Banques { get; set; }

        public BAdresse Adresse { get; set; }

        /// <summary>
        /// ContactFavori and BContact.SocieteParent can refer to each other and form a cycle.
        /// </summary>
        public BContact ContactFavori { get; set; }
    }
}
