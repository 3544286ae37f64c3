namespace MergeCopyFramework.Exceptions
{
    /// <summary>
    /// Thrown by the merge-id lookup when its source argument is null.
    /// </summary>
    public class NullSourceException : MergeCopyException
    {
        public NullSourceException()
            : base("Impossible d'effectuer une copie d'objet si la source est nulle.")
        {

        }
    }
}
