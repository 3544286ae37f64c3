namespace MergeCopyFramework.Exceptions
{
    /// <summary>
    /// Thrown by the merge-id lookup when its target argument is null; the message text speaks of
    /// the source.
    /// </summary>
    public class NullTargetException:MergeCopyException
    {
        public NullTargetException()
            : base("Impossible d'effectuer une copie d'objet si la source est nulle.")
        {

        }
    }
}
