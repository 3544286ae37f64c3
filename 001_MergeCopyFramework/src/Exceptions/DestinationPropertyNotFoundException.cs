/*
 * Merge-copy error that carries the name of a property that cannot be found on the destination.
 */
namespace MergeCopyFramework.Exceptions
{
    public class DestinationPropertyNotFoundException : MergeCopyException
    {
       
        public DestinationPropertyNotFoundException(string propertyName)
            : base("Impossible de trouver la propriété " + propertyName + " dans la destination")
        {
        }
    }
}
