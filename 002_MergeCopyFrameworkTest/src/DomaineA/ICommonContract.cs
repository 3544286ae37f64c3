/*
 * DomaineA contract with a Code string, while DomaineB's namesake has Age.
 */
namespace MergeCopyFramework.Test.DomaineA
{
    public interface ICommonContract
    {
        string Code { get; set; }
    }
}
