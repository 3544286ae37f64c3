/*
 * Merge-copy error that carries the name of a property that cannot be found on the source.
 */
namespace MergeCopyFramework.Exceptions
{
    public class SourcePropertyNotFoundException : MergeCopyException
    {
       
        public SourcePropertyNotFoundException(string propertyName)
            : base("Impossible de trouver la propriété " + propertyName + " dans la source")
        {
        }
    }
}
