/*
 * Generic contract exposing one read-write Adresse property of unconstrained type.
 */
namespace MergeCopyFramework.Test.Contract
{
    public interface ICAddr<TAdresse>
    {
        TAdresse Adresse { get; set; }
    }
}
