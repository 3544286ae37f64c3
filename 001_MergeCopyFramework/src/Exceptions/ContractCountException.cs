/*
 * Raised when source and target yield different numbers of shared interfaces to pair.
 */
namespace MergeCopyFramework.Exceptions
{
    public class ContractCountException: MergeCopyException
    {
        public ContractCountException()
            : base("Le nombre de contrat en intersection entre la source et la destination n'est pas équivalent.")
        {

        }
    }
}
