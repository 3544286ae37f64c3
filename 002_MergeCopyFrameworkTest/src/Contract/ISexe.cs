/*
 * Sex contract with a Libelle string, extending IMergeableCopy over int, not Guid.
 */
namespace MergeCopyFramework.Test.Contract
{
    public interface ISexe : IMergeableCopy<int>
    {
        string Libelle { get; set; }
    }
}
