/*
 * Builds a client with an address and two orders in the receiving layer, merge-copies it into an
 * empty client of the keeping layer, and prints the result. It then changes the source and merges
 * a second time. The generic interfaces let both layers expose the same properties through
 * different classes. Every object takes a Guid from Entite when it is constructed. The last line
 * reports whether the first stored order is still the same object after the second merge.
 */
using System;
using System.Collections.Generic;

namespace MergeCopyFramework.Example
{
    // The contracts both layers implement; merges match their objects by MergeId.
    public interface IClient<TAdresse, TCommande> : IMergeableCopy<Guid>
    {
        string Nom { get; set; }
        TAdresse Adresse { get; set; }
        List<TCommande> Commandes { get; set; }
    }
    public interface IAdresse : IMergeableCopy<Guid>
    {
        string Ville { get; set; }
    }
    public interface ICommande : IMergeableCopy<Guid>
    {
        string Article { get; set; }
        int Quantite { get; set; }
    }
    public abstract class Entite : IMergeableCopy<Guid>
    {
        /// <summary>
        /// Assigned at construction, so every new object, including each fresh destination, starts
        /// with its own distinct id.
        /// </summary>
        public Guid MergeId { get; set; } = Guid.NewGuid();
    }

    // The layer that receives the data, for example from a service.
    public class DtoAdresse : Entite, IAdresse
    {
        public string Ville { get; set; }
    }
    public class DtoCommande : Entite, ICommande
    {
        public string Article { get; set; }
        public int Quantite { get; set; }
    }
    public class DtoClient : Entite, IClient<DtoAdresse, DtoCommande>
    {
        public string Nom { get; set; }
        public DtoAdresse Adresse { get; set; }
        public List<DtoCommande> Commandes { get; set; } = new List<DtoCommande>();
    }

    // The layer that keeps the data.
    public class Adresse : Entite, IAdresse
    {
        public string Ville { get; set; }
    }
    public class Commande : Entite, ICommande
    {
        public string Article { get; set; }
        public int Quantite { get; set; }
    }
    public class Client : Entite, IClient<Adresse, Commande>
    {
        public string Nom { get; set; }
        public Adresse Adresse { get; set; }
        /// <summary>
        /// Unlike DtoClient.Commandes, this list has no initializer, so a new Client starts with
        /// null here.
        /// </summary>
        public List<Commande> Commandes { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            var source = new DtoClient { Nom = "Durand", Adresse = new DtoAdresse { Ville = "Lyon" } };
            source.Commandes.Add(new DtoCommande { Article = "Stylo", Quantite = 10 });
            source.Commandes.Add(new DtoCommande { Article = "Cahier", Quantite = 5 });
            var destination = new Client();
            destination.MergeCopy(source);
            Afficher("Après la première copie", destination);
            // Held before the second merge so its identity can be compared afterwards.
            Commande stylo = destination.Commandes[0];
            source.Commandes[0].Quantite = 20;
            source.Commandes.RemoveAt(1);
            // Gomme gets a new Guid, while Stylo keeps the one it had at the first copy.
            source.Commandes.Add(new DtoCommande { Article = "Gomme", Quantite = 3 });
            destination.MergeCopy(source);
            Afficher("Après la seconde copie (Stylo modifié, Cahier retiré, Gomme ajoutée)", destination);
            Console.WriteLine("Stylo mis à jour sur place : " + ReferenceEquals(stylo, destination.Commandes[0]));
        }

        private static void Afficher(string titre, Client client)
        {
            Console.WriteLine(titre + " : " + client.Nom + ", " + client.Adresse.Ville);
            foreach (var commande in client.Commandes)
                Console.WriteLine("  " + commande.Article + " x " + commande.Quantite);
        }
    }
}
