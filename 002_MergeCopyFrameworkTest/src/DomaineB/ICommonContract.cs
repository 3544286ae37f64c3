/*
 * DomaineB contract with an int Age, sharing its name with DomaineA's.
 */
namespace MergeCopyFramework.Test.DomaineB
{
    public interface ICommonContract
    {
        int Age { get; set; }
    }
}
