/*
 * Raised when source and target implement IMergeableCopy<> with different MergeId type arguments.
 */
namespace MergeCopyFramework.Exceptions
{
    public class MergeIdTypeNotEqualException : MergeCopyException
    {
        
        public MergeIdTypeNotEqualException()
            : base("Les types d'identifiant de fusion (MergeId) sont different entre la source et la destination.")
        {
        }
    }
}
