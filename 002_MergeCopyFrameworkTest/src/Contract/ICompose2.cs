/*
 * Contract exposing a Sexe property whose type must implement ISexe.
 */
namespace MergeCopyFramework.Test.Contract
{
    public interface ICompose2<TSexe> where TSexe : ISexe
    {
        TSexe Sexe { get; set; }
    }
}
