/*
 * Raised by the MergeId type lookup when an object implements no IMergeableCopy<> interface.
 */
namespace MergeCopyFramework.Exceptions
{
    public class InterfaceNotImplementedException : MergeCopyException
    {
        public InterfaceNotImplementedException(string objectName)
            : base("L'objet " + objectName + " n'implémente pas l'interface générique IMergeableCopy<>'")
        {
        }
    }
}
