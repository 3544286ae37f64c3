namespace MergeCopyFramework.Exceptions
{
    /// <summary>
    /// Thrown by the merge-id lookup when its target argument is null.
    /// </summary>
    public class NullTargetException:MergeCopyException
    {
        public NullTargetException()
            : base("Impossible d'effectuer une copie d'objet si la destination est nulle.")
        {

        }
    }
}
