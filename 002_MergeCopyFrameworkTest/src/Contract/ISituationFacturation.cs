namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Back-reference to the doctor that owns this billing situation.
    /// </summary>
    public interface ISituationFacturation<TMedecin> : ISituationFacturation
        where TMedecin : IMedecin
    {
        TMedecin Medecin { get; set; }
    }
}
