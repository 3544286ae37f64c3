namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Room points back to its site; ISite holds the reverse collection.
    /// </summary>
    public interface ISalle<TSite> : ISalle
        where TSite : ISite
    {
        TSite Site { get; set; }
    }
}
