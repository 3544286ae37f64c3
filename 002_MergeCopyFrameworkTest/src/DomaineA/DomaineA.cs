/*
 * Plain data classes model a domain of addresses, banks, companies, contacts, patients, sites and
 * visits by implementing the shared contract interfaces, with concrete A-prefixed types as the
 * generic arguments. Most of them derive from ABase, which gives each new instance its own
 * generated Guid as its IMergeableCopy key. ABanque, ASite, ASociete and AMedecin create empty
 * lists in their constructors, so a new instance's collections are not null. Back-references such
 * as ASituationFacturation.Medecin and AContact.SocieteParent let object graphs contain cycles.
 */
using System;
using MergeCopyFramework.Test.Contract;

using System.Collections.Generic;
using MergeCopyFramework;
using ICollection = System.Collections.ICollection;

namespace MergeCopyFramework.Test.DomaineA
{
    public abstract class ABase : IMergeableCopy<Guid>
    {
        public Guid MergeId
        {
            get { return _mergeId; }
            set { _mergeId = value; }
        }

        /// <summary>
        /// Each instance gets a new Guid at construction, and the public setter lets the key be
        /// overwritten afterwards.
        /// </summary>
        private Guid _mergeId = Guid.NewGuid();
    }

    public class AAdresse : ABase, IAdresse, ICommonContract
    {
        public string Rue { get; set; }

        public string CodePostale { get; set; }

        public string Ville { get; set; }

        public string Code { get; set; }
    }

    public class ABanque : ABase, IBanque<List<AAdresse>, AAdresse>
    {
        public ABanque()
        {
            Adresses = new List<AAdresse>();
        }

        public string Code { get; set; }

        public string Libelle { get; set; }

        public List<AAdresse> Adresses { get; set; }
    }

    /// <summary>
    /// This class does not derive from ABase, so its MergeId is a plain auto-property with no
    /// generated value. The three period lists are explicit interface implementations, reachable
    /// only through an IBeneficiaire reference, and nothing assigns them here.
    /// </summary>
    public class ABeneficiaire : IBeneficiaire<List<IPeriodesAmo>, IPeriodesAmo, List<IPeriodesAmc>, IPeriodesAmc, List<IPeriodesAm>, IPeriodesAm>
    {
        public string Libelle { get; set; }

        List<IPeriodesAmo> IBeneficiaire<List<IPeriodesAmo>, IPeriodesAmo, List<IPeriodesAmc>, IPeriodesAmc, List<IPeriodesAm>, IPeriodesAm>.PeriodesAmos { get; set; }

        List<IPeriodesAmc> IBeneficiaire<List<IPeriodesAmo>, IPeriodesAmo, List<IPeriodesAmc>, IPeriodesAmc, List<IPeriodesAm>, IPeriodesAm>.PeriodesAmcs { get; set; }

        List<IPeriodesAm> IBeneficiaire<List<IPeriodesAmo>, IPeriodesAmo, List<IPeriodesAmc>, IPeriodesAmc, List<IPeriodesAm>, IPeriodesAm>.PeriodesAms { get; set; }

        public Guid MergeId { get; set; }
    }

    /// <summary>
    /// Nothing is initialised here, so Adresse, Sexe and SocieteParent start null. SocieteParent
    /// and ASociete.ContactFavori can point at each other.
    /// </summary>
    public class AContact : ABase, IContact<AAdresse, ASexe, ASociete>
    {
        public string Nom { get; set; }

        public AAdresse Adresse { get; set; }

        public ASexe Sexe { get; set; }

        public ASociete SocieteParent { get; set; }
    }

    public abstract class APatientBase : ABase
    {
        public int Sexe { get; set; }
    }

    public class APatient : APatientBase, IPatientLight, IPatientFusion
    {
        /// <summary>
        /// This string Sexe is seen only through IPatientFusion and is stored apart from the int
        /// Sexe inherited from APatientBase, so setting one leaves the other unchanged.
        /// </summary>
        string IPatientFusion.Sexe { get; set; }
    }

    public class APatientLight : ABase, IPatientLight<AAdresse>, ICAddr<AAdresse>
    {
        public int Sexe { get; set; }
        public AAdresse Adresse { get; set; }
    }

    public class APatientVenue : APatientLight, IPatientVenue
    {
        public string Nom { get; set; }
    }

    public class ASalle : ABase, ISalle<ASite>
    {
        public ASite Site { get; set; }
    }

    /// <summary>
    /// The merge key is an int rather than a Guid, and nothing generates it.
    /// </summary>
    public class ASexe : ISexe, IMergeableCopy<int>
    {
        public int MergeId { get; set; }

        public string Libelle { get; set; }
    }

    public class ASite : ABase, ISite<List<ASalle>, ASalle>
    {
        public ASite()
        {
            Salles = new List<ASalle>();
        }

        public List<ASalle> Salles { get; set; }
    }

    public class ASociete : ABase, ISociete<List<ABanque>, ABanque, AAdresse, AContact>
    {
        public ASociete()
        {
            Banques = new List<ABanque>();
        }

        public string Nom { get; set; }

        public List<ABanque> Banques { get; set; }

        public AAdresse Adresse { get; set; }

        public AContact ContactFavori { get; set; }
    }

    #region NodVisite

    public class AVisite : ABase, IVisite<AMedecin>
    {
        public AMedecin Medecin { get; set; }
    }

    public class AMedecin : ABase, IMedecin<List<ASituationFacturation>, ASituationFacturation>
    {
        public AMedecin()
            : base()
        {
            SituationFacturations = new List<ASituationFacturation>();
        }

        public List<ASituationFacturation> SituationFacturations { get; set; }

        public string Nom { get; set; }
    }

    public class AMedecinConfig : AMedecin, IMedecinConfig
    {
    }

    public class ASituationFacturation : ABase, ISituationFacturation<AMedecin>
    {
        /// <summary>
        /// If the referenced AMedecin also holds this object in SituationFacturations, the two form
        /// a cycle.
        /// </summary>
        public AMedecin Medecin { get; set; }
    }

    #endregion
}
