/*
 * Tests a copy framework that moves property values from a source object into a destination object
 * through the interfaces both sides implement. Most tests fill a source, leave the destination
 * empty or partly filled, call InterfaceMerge.MergeCopy or the MergeCopy extension with the
 * destination first and the source second, then check the destination's values. They also check
 * which destination objects survive: an object whose MergeId matches a source object is kept and
 * updated in place, and a non-matching one is replaced or removed. Other tests read
 * InterfaceContract and CacheMergeCopy.GetTotalContract directly to check property counts,
 * attributes and ordering. The nested types at the end supply contracts for edge cases: explicit
 * implementations, very long member names, interface-typed members and plain-value collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MergeCopyFramework.Test.DomaineA;
using MergeCopyFramework.Test.Contract;
using MergeCopyFramework.Test.DomaineB;
using System.Reflection;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework.Test
{
    /// <summary>
    /// The class has no fields, and each test builds all its own objects, so tests don't depend on
    /// the order they run in.
    /// </summary>
    [TestClass]
    public class MergeCopyTest
    {
        [TestMethod]
        public void TestMergeAdresses()
        {
            // The source and destination are different address types, and the destination starts
            // empty, so each asserted string can only have come from the source.
            var a = new AAdresse();
            a.CodePostale = "69100";
            a.Rue = "5 rue des Acacias";
            a.Ville = "Villeurbanne";

            var b = new BAdresse();

            // Destination first, source second; swapping them would copy the empty values over the
            // filled ones.
            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Rue, a.Rue);
            Assert.AreEqual(b.CodePostale, a.CodePostale);
            Assert.AreEqual(b.Ville, a.Ville);
        }

        [TestMethod]
        public void TestMergeContact()
        {
            var a = new AContact();
            a.Nom = "BELRAVIA";
            a.Adresse = new AAdresse() { CodePostale = "69001", Rue = "Rue de milan", Ville = "Lyon" };

            var b = new BContact();
            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Nom, a.Nom);
            // These assertions dereference b.Adresse, so the copy has to leave a destination
            // address carrying the source's three fields, not just copy Nom.
            Assert.AreEqual(b.Adresse.CodePostale, a.Adresse.CodePostale);
            Assert.AreEqual(b.Adresse.Ville, a.Adresse.Ville);
            Assert.AreEqual(b.Adresse.Rue, a.Adresse.Rue);
        }


        [TestMethod]
        public void TestMergeContactWithSexe()
        {
            var a = new AContact();
            a.Nom = "BELRAVIA";
            a.Adresse = new AAdresse() { CodePostale = "69001", Rue = "Rue de milan", Ville = "Lyon" };
            // Sexe is keyed by an int MergeId, unlike the Guid-keyed types around it, so the
            // nested copy has to work with either key type.
            a.Sexe = new ASexe() { MergeId = 1, Libelle = "Masculin" };

            var b = new BContact();
            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Nom, a.Nom);
            Assert.AreEqual(b.Adresse.CodePostale, a.Adresse.CodePostale);
            Assert.AreEqual(b.Adresse.Ville, a.Adresse.Ville);
            Assert.AreEqual(b.Adresse.Rue, a.Adresse.Rue);
            Assert.AreEqual(b.Sexe.Libelle, a.Sexe.Libelle);
        }

        [TestMethod]
        public void TestMergeSocieteWithBanques()
        {
            var a = new ASociete();
            a.Nom = "Sellavio";
            a.Banques = new List<ABanque>();
            a.Banques.Add(new ABanque() { Code = "CM", Libelle = "Credit Mutuelle" });
            a.Banques.Add(new ABanque() { Code = "CA", Libelle = "Credit Agricole" });
            // Only the second bank gets an address list, so the copy has to cope with a nested
            // collection that is set on one item and absent on the other.
            a.Banques[1].Adresses = new List<AAdresse>();
            a.Banques[1].Adresses.Add(new AAdresse() { Ville = "Lyon" });

            var b = new BSociete();
            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Nom, a.Nom);
            Assert.AreEqual(b.Banques.Count, a.Banques.Count);
            Assert.AreEqual(b.Banques[0].Code, a.Banques[0].Code);
            Assert.AreEqual(b.Banques[0].Libelle, a.Banques[0].Libelle);
            Assert.AreEqual(b.Banques[1].Code, a.Banques[1].Code);
            Assert.AreEqual(b.Banques[1].Libelle, a.Banques[1].Libelle);
            // The assertions compare by index, so the copied banks keep the source's order: "CM"
            // at 0, "CA" at 1.
            Assert.AreEqual(b.Banques[1].Adresses[0].Ville, a.Banques[1].Adresses[0].Ville);
        }

        [TestMethod]
        public void TestMergeSocieteWithBanqueAlreadyFeeded()
        {
            var b = new BSociete();
            b.Nom = "Test";
            b.Banques = new List<BBanque>();
            // b1 shares its MergeId with the source's second bank ("CA"), which is what makes it a
            // match rather than a stale entry.
            var b1 = new BBanque() { Code = "CT", Libelle = "Credit Test", MergeId = Guid.Parse("ADE63964-9D55-4588-BF73-CB880A95174D") };
            b.Banques.Add(b1);

            var societeA = new ASociete();
            societeA.Nom = "Sellavio";
            societeA.Banques = new List<ABanque>();
            societeA.Banques.Add(new ABanque() { Code = "CM", Libelle = "Credit Mutuelle" });
            societeA.Banques.Add(new ABanque() { Code = "CA", Libelle = "Credit Agricole", MergeId = Guid.Parse("ADE63964-9D55-4588-BF73-CB880A95174D") });


            InterfaceMerge.MergeCopy(b, societeA);

            Assert.AreEqual(b.Nom, societeA.Nom);
            // Two source banks give two destination banks: b1 absorbs "CA" and one new bank is
            // built for "CM", so nothing is duplicated.
            Assert.AreEqual(b.Banques.Count, societeA.Banques.Count);
            Assert.IsTrue(b.Banques.Any(a => a.Code == societeA.Banques[0].Code));
            Assert.IsTrue(b.Banques.Any(a => a.Libelle == societeA.Banques[0].Libelle));
            // b1 stays at index 0 even though its match is second in the source, so a kept bank is
            // not moved behind the new one.
            Assert.AreSame(b.Banques[0], b1);
        }

        [TestMethod]
        public void TestMergeSocieteRemovesBanquesMissingFromSource()
        {
            var a = new ASociete();
            // Banques is never assigned here, so this line relies on ASociete's constructor
            // creating the list.
            a.Banques.Add(new ABanque() { Code = "CM" });

            var b = new BSociete();
            // gardee is keyed to the only source bank; the second destination bank ("XX") is not
            // keyed to any source bank.
            var gardee = new BBanque() { MergeId = a.Banques[0].MergeId };
            b.Banques = new List<BBanque> { gardee, new BBanque() { Code = "XX" } };

            InterfaceMerge.MergeCopy(b, a);

            // The bank whose MergeId is not in the source is removed; the matching one is kept
            // and updated in place.
            Assert.AreEqual(1, b.Banques.Count);
            Assert.AreSame(gardee, b.Banques[0]);
            Assert.AreEqual("CM", gardee.Code);

            // An empty source collection empties the destination's.
            a.Banques.Clear();
            // Running the merge again on the same destination shows that removal also applies when
            // nothing in the source matches at all.
            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(0, b.Banques.Count);
        }

        [TestMethod]
        public void TestMergeSocieteWithAdresseAlreadyFeeded()
        {
            var a = new ASociete();
            a.Nom = "Sellavio";
            a.Adresse = new AAdresse() { Ville = "Lyon", MergeId = Guid.Parse("525FB72C-69B9-4769-9F21-887BB10C271C") };

            var b = new BSociete();
            b.Nom = "Test";
            // Same MergeId as the source address, with a different Ville, so the test can tell an
            // update apart from a replacement.
            var b1 = new BAdresse() { Ville = "Paris", MergeId = Guid.Parse("525FB72C-69B9-4769-9F21-887BB10C271C") };
            b.Adresse = b1;


            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Nom, a.Nom);
            // Ville goes from "Paris" to "Lyon" while the instance is kept, so the match is
            // updated in place rather than rebuilt.
            Assert.AreEqual("Lyon", b.Adresse.Ville);
            Assert.AreSame(b.Adresse, b1);
        }

        [TestMethod]
        public void TestMergeSocieteWithNotSameAdresse()
        {
            var a = new ASociete();
            a.Nom = "Sellavio";
            a.Adresse = new AAdresse() { Ville = "Lyon", MergeId = Guid.Parse("525FB72C-69B9-4769-9F21-887BB10C271C") };

            var b = new BSociete();
            b.Nom = "Test";
            // A different MergeId from the source address, so this destination address is not a
            // match.
            var b1 = new BAdresse() { Ville = "Paris", MergeId = Guid.Parse("ADC0661D-D700-4624-92EC-553716673579") };
            b.Adresse = b1;


            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Nom, a.Nom);
            Assert.AreEqual("Lyon", b.Adresse.Ville);
            // With no MergeId match, the destination gets a new address instance holding the
            // source's values, and b1 is dropped from the property.
            Assert.AreNotSame(b.Adresse, b1);
        }

        [TestMethod]
        public void TestSocieteWithContact()
        {
            var a = new ASociete();
            a.Nom = "Sellavio";
            a.ContactFavori = new AContact();
            a.ContactFavori.Nom = "BELRAVIA";
            // This back-reference closes a cycle: society to contact and back to the same society.
            a.ContactFavori.SocieteParent = a;

            var b = new BSociete();

            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(b.Nom, a.Nom);
            Assert.IsNotNull(b.ContactFavori);
            Assert.AreEqual(b.ContactFavori.Nom, "BELRAVIA");
            Assert.AreEqual(b.ContactFavori.SocieteParent.Nom, b.Nom);
            // The back-reference has to resolve to b itself, not to a second copy of the society;
            // the copy maps the source society to the destination already being filled.
            Assert.AreSame(b.ContactFavori.SocieteParent, b, "les instances de sociétés ne sont pas les mêmes");
        }

        [TestMethod]
        public void TestCopyImplementationExplicite()
        {
            var a = new AAdresse();
            a.Rue = "1234";
            a.CodePostale = "69100";
            a.Ville = "Lyon";

            // TestAdresseExplicie implements Rue only explicitly, so the copy has to write it
            // through the interface member rather than a public property.
            var TestAdresse = new TestAdresseExplicie();

            InterfaceMerge.MergeCopy(TestAdresse, a);

            // Rue can only be read back through the IAdresse cast, because the class has no public
            // Rue.
            Assert.AreEqual(a.Rue, ((IAdresse)TestAdresse).Rue);
            Assert.AreEqual(a.CodePostale, TestAdresse.CodePostale);
            Assert.AreEqual(a.Ville, TestAdresse.Ville);
        }

        [TestMethod]
        public void TestCopyImplementationWith2Explicite()
        {
            // Here both sides implement Rue explicitly, so the copy has to read and write it
            // through the interface.
            var b = new TestAdresseExplicie();
            ((IAdresse)b).Rue = "1234";
            b.CodePostale = "69100";
            b.Ville = "Lyon";

            var a = new TestAdresseExplicie();

            InterfaceMerge.MergeCopy(a, b);

            Assert.AreEqual(((IAdresse)b).Rue, ((IAdresse)a).Rue);
            Assert.AreEqual(b.CodePostale, a.CodePostale);
            Assert.AreEqual(b.Ville, a.Ville);
        }

        /// <summary>
        /// TestAdresse's setters stamp a running counter that starts at 1. With Order 1 on Rue, 2
        /// on Ville and 3 on CodePostale, writes in that order give Rue=1, Ville=2, CodePostale=3.
        /// A second write to any of them would leave a larger number, so the test also checks that
        /// each setter runs exactly once.
        /// </summary>
        [TestMethod]
        public void TestOrderCopy()
        {
            var a = new AAdresse();
            a.Rue = "1234";
            a.CodePostale = "69100";
            a.Ville = "Lyon";

            var TestAdresse = new TestAdresse();

            InterfaceMerge.MergeCopy(TestAdresse, a);

            Assert.AreEqual(1, TestAdresse.RueCopyCount);
            Assert.AreEqual(2, TestAdresse.VilleCopyCount);
            Assert.AreEqual(3, TestAdresse.CodePostaleCopyCount);
        }

        [TestMethod]
        public void TestLengthPropery()
        {
            // The properties of TestMemberLength are explicit implementations, so their accessors
            // are private instance methods and need NonPublic to be found.
            var pinfo = from m in typeof(TestMemberLength).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        select m;

            Assert.IsNotNull(pinfo.First(), "pinfo est null");
            // The runtime reports the whole name, so the accessor's name ends with the full
            // trailing run of G characters.
            Assert.IsTrue(pinfo.First().Name.EndsWith("GGGGGGGGGG"), "Le nom de l'accesseur est tronqué : la suite finale de G manque.");
        }

        [TestMethod]
        public void TestInterfaceAggregationWithNull()
        {
            // The contract declares member as an interface type, and the destination's member is
            // still null because MadObject's constructor only sets MergeId.
            var a = new MadObject();
            a.member = new MadMember();

            var b = new MadObject();

            // There is no assertion: the test passes as long as the copy into a null
            // interface-typed member throws nothing.
            InterfaceMerge.MergeCopy(b, a);
        }

        [TestMethod]
        public void TestMergeAdresseWithCommonContract()
        {
            var a = new AAdresse();
            a.Code = "1234";
            a.CodePostale = "69100";
            a.Rue = "ma rue";
            a.Ville = "LYON";

            var b = new BAdresse();
            // Age is set only on the destination, so it shows that a property outside the shared
            // copy leaves the destination's value alone.
            b.Age = 21;

            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual("69100", b.CodePostale);
            Assert.AreEqual("ma rue", b.Rue);
            Assert.AreEqual("LYON", b.Ville);
            // Age keeps 21 after the copy; only the values the two address types have in common
            // are overwritten.
            Assert.AreEqual(21, b.Age);
        }

        /// <summary>
        /// ABeneficiaire implements its period lists explicitly, under interface-qualified names of
        /// more than 300 characters. The copy must reach them and still copy Libelle.
        /// </summary>
        [TestMethod]
        public void TestCopyBeneficiaire()
        {
            var a = new ABeneficiaire();
            a.Libelle = "COUCOU";

            var b = new ABeneficiaire();


            // Both sides are the same type, so every long explicit name has to resolve the same
            // way on reading and on writing.
            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual("COUCOU", b.Libelle, "Les propriétés aux noms de plus de 300 caractères empêchent la copie.");
        }

        [TestMethod]
        public void TestMergeWithParentCollection()
        {
            var a = new ASite();
            // Add is called without assigning Salles, so ASite's constructor has to create the
            // list; each room points back to its site.
            a.Salles.Add(new ASalle { Site = a });
            a.Salles.Add(new ASalle { Site = a });

            var b = new ASite { MergeId = a.MergeId };
            // The first destination room's Site is a separate ASite object that only shares the
            // parent's MergeId, and the second room has no Site.
            b.Salles.Add(new ASalle { MergeId = a.Salles[0].MergeId, Site = new ASite { MergeId = a.MergeId } });
            b.Salles.Add(new ASalle { MergeId = a.Salles[1].MergeId });

            InterfaceMerge.MergeCopy(b, a);

            Assert.IsNotNull(b);
            // Both rooms are matched by MergeId, so the count stays 2 and the parent links don't
            // produce duplicates.
            Assert.AreEqual(b.Salles.Count, 2);
        }

        [TestMethod]
        public void TestInterfaceContract()
        {
            var societe = new BSociete();
            // The contract is built from the closed generic society interface and the concrete
            // destination type.
            var contract = new InterfaceContract(
                typeof(ISociete<List<BBanque>, BBanque, BAdresse, BContact>), societe.GetType());

            // Four properties are reported for this interface on BSociete, and TargetType is
            // exactly the type passed to the constructor.
            Assert.AreEqual(4, contract.GetProperties().Count());
            Assert.AreEqual(contract.TargetType, societe.GetType());

        }

        [TestMethod]
        public void TestInterfaceContractOnTypeNotImplementingInterface()
        {
            // BSexe has none of IAdresse's properties.
            Assert.ThrowsException<UnreachablePropertyInfoException>(() => new InterfaceContract(typeof(IAdresse), typeof(BSexe)));
        }

        [TestMethod]
        public void TestinterfaceContractWithAttribut()
        {
            var adresse = new TestAdresse();
            // TestAdresse has Rue and Ville public but CodePostale explicit, and all three carry
            // MergeCopyAttribute.
            var contract = new InterfaceContract(
                typeof(IAdresse), adresse.GetType());

            Assert.AreEqual(3, contract.GetProperties().Count());
            // All three properties are found with their attribute, so the explicit CodePostale's
            // attribute is read as well as the public ones'.
            Assert.AreEqual(3, contract.GetProperties().Count(a => a.MergeCopyAttribute != null));
        }

        [TestMethod]
        public void TestGetTotalContract()
        {
            // GetTotalContract takes the destination then the source; passing the same Composed
            // object for both isolates how its three contract interfaces are combined.
            var merger = new CacheMergeCopy();

            var composed = new Composed();

            var contrat = merger.GetTotalContract(composed, composed);

            // The combined contract over Composed's three interfaces gives three destination
            // properties in total.
            Assert.AreEqual(3, contrat.GetOrderedDestinationProperties().Count());
        }

        [TestMethod]
        public void TestGetTotalContractWithOrderBottomStacked()
        {
            var merger = new CacheMergeCopy();

            var composed = new Composed();

            var contrat = merger.GetTotalContract(composed, composed);

            Assert.AreEqual(3, contrat.GetOrderedDestinationProperties().Count());
            // Code has Order = 1 yet comes last, so StackBottom pushes a property to the end
            // whatever its Order.
            Assert.AreEqual("Code", contrat.GetOrderedDestinationProperties().Last().DestinationPropertyInfo.Name);
        }

        public class Composed : MergeCopyFramework.Test.Contract.ICompose1, MergeCopyFramework.Test.Contract.ICompose2<MergeCopyFramework.Test.DomaineA.ASexe>, MergeCopyFramework.Test.Contract.ICompose3<List<ASalle>, ASalle>
        {
            /// <summary>
            /// Salles is created here, so a Composed never exposes a null collection.
            /// </summary>
            public Composed()
            {
                Salles = new List<ASalle>();
            }

            #region ICompose1 Membres

            /// <summary>
            /// The lowest Order combined with StackBottom is the case
            /// GetTotalContractWithOrderBottomStacked checks.
            /// </summary>
            [MergeCopyAttribute(Order = 1, StackBottom = true)]
            public string Code
            {
                get;
                set;
            }

            #endregion

            #region ICompose2<ASexe> Membres

            public ASexe Sexe
            {
                get;
                set;
            }

            #endregion

            #region ICompose3<List<ASalle>,ASalle> Membres
            public List<ASalle> Salles
            {
                get;
                set;
            }
            #endregion
        }

        /// <summary>
        /// Same shape as Composed, but Code has no MergeCopyAttribute.
        /// </summary>
        public class Composed1 : MergeCopyFramework.Test.Contract.ICompose1, MergeCopyFramework.Test.Contract.ICompose2<MergeCopyFramework.Test.DomaineA.ASexe>, MergeCopyFramework.Test.Contract.ICompose3<List<ASalle>, ASalle>
        {
            public Composed1()
            {
                Salles = new List<ASalle>();
            }

            #region ICompose1 Membres

            public string Code
            {
                get;
                set;
            }

            #endregion

            #region ICompose2<ASexe> Membres

            public ASexe Sexe
            {
                get;
                set;
            }

            #endregion

            #region ICompose3<List<ASalle>,ASalle> Membres
            public List<ASalle> Salles
            {
                get;
                set;
            }
            #endregion
        }

        [TestMethod]
        public void TestMergeCopyWithInheritence()
        {
            var a = new AMedecinConfig();
            var situationFacturation = new ASituationFacturation();
            a.SituationFacturations.Add(situationFacturation);
            // The situation points back to the configuration that owns it, so the copy meets a
            // cycle through a collection item.
            situationFacturation.Medecin = a;

            var b = new AMedecinConfig();

            InterfaceMerge.MergeCopy(b, a);

            Assert.AreEqual(1, b.SituationFacturations.Count);
            // The copied item's Medecin has to be set, so the back-reference inside the collection
            // is carried over to the destination.
            Assert.IsNotNull(b.SituationFacturations[0].Medecin);
        }

        [TestMethod]
        public void TestMergeCopyWithInheritenceCopy()
        {
            var a = new AMedecinConfig();
            var situationFacturation = new ASituationFacturation();
            a.SituationFacturations.Add(situationFacturation);
            situationFacturation.Medecin = a;
            a.Nom = "CONFIG";

            // Here the destination is the configuration a and the source is the AMedecin b. The
            // two have different types but share MergeIds at both levels.
            var b = new AMedecin();
            b.MergeId = a.MergeId;
            var bSituationFact = new ASituationFacturation { MergeId = situationFacturation.MergeId };
            bSituationFact.Medecin = b;
            b.SituationFacturations.Add(bSituationFact);
            b.Nom = "MEDECIN";

            InterfaceMerge.MergeCopy(a, b);

            // Nom comes from the AMedecin source, so the copy works across the two types.
            Assert.AreEqual("MEDECIN", a.Nom);
        }

        [TestMethod]
        public void TestMergeWithMultiplpeContract()
        {
            var patient = new APatient();
            // Sexe is a plain int here, copied by value.
            patient.Sexe = 3;

            var patientVenue = new APatient();

            InterfaceMerge.MergeCopy(patientVenue, patient);

            Assert.AreEqual(3, patientVenue.Sexe);
        }

        [TestMethod]
        public void TestMergeWithInheritenceInProperty()
        {
            var medecinConfig = new AMedecinConfig() { Nom = "TEST_CONFIG" };
            var situationFact = new ASituationFacturation();
            medecinConfig.SituationFacturations.Add(situationFact);
            situationFact.Medecin = medecinConfig;

            var visiteMedecinConfig = new AVisite();
            // The source visit holds an AMedecinConfig, while the destination visit below holds an
            // AMedecin with the same MergeId.
            visiteMedecinConfig.Medecin = medecinConfig;

            var visite = new AVisite();
            // Sharing MergeIds at both levels makes the destination doctor and its one situation
            // matches for the source's.
            visite.Medecin = new AMedecin() { MergeId = medecinConfig.MergeId, Nom = "TEST_VISITE" };
            visite.Medecin.SituationFacturations.Add(new ASituationFacturation { Medecin = visite.Medecin, MergeId = situationFact.MergeId });

            InterfaceMerge.MergeCopy(visite, visiteMedecinConfig);

            Assert.IsNotNull(visite.Medecin);
            Assert.AreEqual("TEST_CONFIG", visite.Medecin.Nom);
            // The name comes from the configuration, and the situation count stays 1, so the
            // matched situation is not duplicated.
            Assert.AreEqual(1, visite.Medecin.SituationFacturations.Count);
        }

        [TestMethod]
        public void TestSpecialInheritenceCase()
        {
            var patientVenue = new APatientVenue();
            // The source fills the address, name and sex, and the destination of the same type
            // starts empty.
            patientVenue.Adresse = new AAdresse() { Code = "A", CodePostale = "69100", Ville = "VILLEURBANNE" };
            patientVenue.Nom = "BELRAVIA";
            patientVenue.Sexe = 1;

            var patient = new APatientVenue();

            InterfaceMerge.MergeCopy(patient, patientVenue);

            Assert.AreEqual("BELRAVIA", patient.Nom);
            Assert.AreEqual(1, patient.Sexe);
            Assert.IsNotNull(patient.Adresse);
            Assert.AreEqual("VILLEURBANNE", patient.Adresse.Ville);
        }

        [TestMethod]
        public void TestMergeCopyArgumentChecks()
        {
            // The generic arguments are spelled out because a bare null gives nothing to infer
            // them from.
            var sourceNulle = Assert.ThrowsException<NullSourceException>(() => new BAdresse().MergeCopy<BAdresse, AAdresse>(null));
            StringAssert.Contains(sourceNulle.Message, "source");
            var destinationNulle = Assert.ThrowsException<NullTargetException>(() => InterfaceMerge.MergeCopy<BAdresse, AAdresse>(null, new AAdresse()));
            // Each null-argument exception names its side in the message: "source" or
            // "destination".
            StringAssert.Contains(destinationNulle.Message, "destination");

            // Only the generic IMergeableCopy<> carries a MergeId type.
            Assert.ThrowsException<InterfaceNotImplementedException>(() => new BAdresse().MergeCopy(new MergeableSansId()));
            // ASexe is keyed by int, BAdresse by Guid.
            Assert.ThrowsException<MergeIdTypeNotEqualException>(() => new BAdresse().MergeCopy(new ASexe()));
        }

        [TestMethod]
        public void TestCopyCollectionOfPlainValues()
        {
            // The items are strings, not mergeable objects, so the collection is copied as a value
            // rather than merged item by item by MergeId.
            var source = new Etiquetage<List<string>> { Etiquettes = new List<string> { "A", "B" } };
            var destination = new Etiquetage<List<string>>();

            destination.MergeCopy(source);
            // Same collection type on both sides, so the destination ends with "A", "B" in order.
            CollectionAssert.AreEqual(new[] { "A", "B" }, destination.Etiquettes);

            // A null source collection is copied as null, like any other value.
            source.Etiquettes = null;
            destination.MergeCopy(source);
            Assert.IsNull(destination.Etiquettes);

            // A HashSet cannot be assigned to the destination's List.
            var autreCollection = new Etiquetage<HashSet<string>> { Etiquettes = new HashSet<string> { "A" } };
            // The mismatch surfaces wrapped in TargetInvocationException, so it is raised inside a
            // reflective call; the real cause is the inner exception.
            var ex = Assert.ThrowsException<TargetInvocationException>(() => destination.MergeCopy(autreCollection));
            Assert.IsInstanceOfType(ex.InnerException, typeof(NotMatchingTypeException));
        }

        /// <summary>
        /// Implements only the non-generic IMergeableCopy, so it has no MergeId type.
        /// </summary>
        public class MergeableSansId : IMergeableCopy
        {
        }

        /// <summary>
        /// A collection of plain values, whose items don't implement IMergeableCopy&lt;&gt;.
        /// </summary>
        public interface IEtiquetage<TEtiquettes> : IMergeableCopy<Guid>
            where TEtiquettes : ICollection<string>
        {
            TEtiquettes Etiquettes { get; set; }
        }

        /// <summary>
        /// The type parameter picks the collection type, which lets the test pair a List
        /// destination with a HashSet source.
        /// </summary>
        public class Etiquetage<TEtiquettes> : IEtiquetage<TEtiquettes>
            where TEtiquettes : ICollection<string>
        {
            public Guid MergeId { get; set; }

            public TEtiquettes Etiquettes { get; set; }
        }

        public interface IMadContrat : IMergeableCopy<Guid>
        {
            /// <summary>
            /// member is typed as an interface, so the copy has no concrete class to build from the
            /// property's declared type.
            /// </summary>
            IMadMember member { get; set; }
        }

        public class MadObject : IMadContrat
        {
            public MadObject()
            {
                // Each instance gets a fresh Guid, so the source and destination in the null test
                // have different ids.
                MergeId = Guid.NewGuid();
            }

            #region IMadContrat Membres

            public IMadMember member
            {
                get;
                set;
            }

            #endregion

            #region IMergeableCopy<Guid> Membres

            public Guid MergeId
            {
                get;
                set;
            }

            #endregion
        }

        public interface IMadMember : IMergeableCopy<Guid>
        {
            string Nom { get; set; }
        }

        public class MadMember : IMadMember
        {
            public MadMember()
            {
                MergeId = Guid.NewGuid();
            }

            #region IMadMember Membres

            public string Nom
            {
                get;
                set;
            }

            #endregion

            #region IMergeableCopy<Guid> Membres

            public Guid MergeId
            {
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// The setters record the order in which the copy writes them, using the shared copyCount.
        /// </summary>
        private class TestAdresse : MergeCopyFramework.Test.Contract.IAdresse
        {
            public int RueCopyCount;
            public int CodePostaleCopyCount;
            public int VilleCopyCount;

            #region IMergeableCopy<Guid> Membres

            public Guid MergeId
            {
                get;
                set;
            }

            #endregion

            #region IAdresse Membres
            private string _rue;
            [MergeCopyAttribute(Order = 1)]
            public string Rue
            {
                get
                {
                    return _rue;
                }
                set
                {
                    _rue = value;
                    // The counter is read and then incremented, so each write records the next
                    // position in the sequence.
                    RueCopyCount = copyCount++;
                }
            }

            private string _codePostale;
            [MergeCopyAttribute(Order = 3)]
            string Contract.IAdresse.CodePostale
            {
                get
                {
                    return _codePostale;
                }
                set
                {
                    _codePostale = value;
                    CodePostaleCopyCount = copyCount++;
                }
            }

            private string _ville;
            [MergeCopyAttribute(Order = 2)]
            public string Ville
            {
                get
                {
                    return _ville;
                }
                set
                {
                    _ville = value;
                    VilleCopyCount = copyCount++;
                }
            }
            #endregion

            /// <summary>
            /// Starting at 1 means the first write records 1, and a property that is never written
            /// keeps a count of 0.
            /// </summary>
            int copyCount = 1;
        }

        /// <summary>
        /// Rue is implemented only explicitly, while CodePostale and Ville are public.
        /// </summary>
        private class TestAdresseExplicie : MergeCopyFramework.Test.Contract.IAdresse
        {
            #region IMergeableCopy<Guid> Membres

            public Guid MergeId
            {
                get;
                set;
            }

            #endregion

            #region IAdresse Membres

            string Contract.IAdresse.Rue
            {
                get;
                set;
            }

            public string CodePostale
            {
                get;
                set;
            }

            public string Ville
            {
                get;
                set;
            }

            #endregion
        }

        public interface ITruc
        {
            /// <summary>
            /// A property with a very long name whose tail is a run of ten G characters, the part
            /// the length test looks for.
            /// </summary>
            String AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABBBBBBBBBBCCCCCCCCCCDDDDDDDDDDEEEEEEEEEEFFFFFFFFFFGGGGGGGGGG
            {
                get;
                set;
            }

            /// <summary>
            /// A second member, so the type has more than one explicit accessor.
            /// </summary>
            string essai { get; set; }
        }

        /// <summary>
        /// Both properties are explicit implementations, so they are reachable only through ITruc,
        /// and their accessors are private.
        /// </summary>
        public class TestMemberLength : ITruc
        {
            #region ITruc Membres

            string ITruc.AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABBBBBBBBBBCCCCCCCCCCDDDDDDDDDDEEEEEEEEEEFFFFFFFFFFGGGGGGGGGG
            {
                get;
                set;
            }

            string ITruc.essai
            {
                get;
                set;
            }

            #endregion
        }
    }
}
