/*
 * Marker interface plus a generic form carrying a settable MergeId of type T.
 */
namespace MergeCopyFramework
{
    public interface IMergeableCopy
    {
    }
    public interface IMergeableCopy<T> : IMergeableCopy
    {
        T MergeId { get; set; }
    }
}
