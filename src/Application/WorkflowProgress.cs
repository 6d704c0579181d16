namespace Zenbetix.Application;

/// <summary>
/// The counts of a send run and the line to log with them; the run's summary has the same shape.
/// </summary>
internal sealed class WorkflowProgress
{
    public int Total { get; init; }
    public int Processed { get; init; }
    public int Successful { get; init; }
    public int Failed { get; init; }
    public string Message { get; init; } = "";
}
