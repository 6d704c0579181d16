/*
 * Records one timer run: its start and end, status, per-record counts and any error. It starts as
 * "Running".
 */
using System;

namespace Zenbetix.Core;

internal sealed class TimerExecutionLog
{
    public int Id { get; set; }
    public DateTime StartTime { get; set; } = DateTime.Now;
    /// <summary>
    /// Stays null while the run is in progress.
    /// </summary>
    public DateTime? EndTime { get; set; }
    public string Status { get; set; } = "Running";
    public int TotalRecords { get; set; }
    public int SuccessfulRecords { get; set; }
    public int FailedRecords { get; set; }
    public string ErrorMessage { get; set; } = "";
    public DateTime CreatedAt { get; set; } = DateTime.Now;
}
