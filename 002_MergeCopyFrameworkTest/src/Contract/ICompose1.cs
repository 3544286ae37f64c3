/*
 * Standalone contract, extending no interface, exposing one read-write Code string.
 */
namespace MergeCopyFramework.Test.Contract
{
    public interface ICompose1
    {
        string Code { get; set; }
    }
}
