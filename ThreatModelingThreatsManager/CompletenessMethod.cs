namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// Which threat states count as done in the completeness bar.
    /// </summary>
    public enum CompletenessMethod
    {
        MitigatedAndNotApplicable,
        AllButNotStarted,
        OnlyMitigated,
        Threshold
    }
}
