using System;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so ISite and ICompose3 can constrain their rooms on ISalle alone.
    /// </summary>
    public interface ISalle : IMergeableCopy<Guid>
    {
    }

    /// <summary>
    /// Room points back to its site; ISite holds the reverse collection.
    /// </summary>
    public interface ISalle<TSite> : ISalle
        where TSite : ISite
    {
        TSite Site { get; set; }
    }
}
