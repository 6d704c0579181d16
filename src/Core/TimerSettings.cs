/*
 * Schedule for the automatic timer: three daily times, a look-back in days, a filter and the last
 * run time.
 */
namespace Zenbetix.Core;

internal sealed class TimerSettings
{
    public bool Enabled { get; set; }
    public string Time1 { get; set; } = "09:00";
    public string Time2 { get; set; } = "14:00";
    public string Time3 { get; set; } = "21:00";
    public int DaysBack { get; set; } = 4;
    public SendFilter Filter { get; set; } = SendFilter.Completed;
    public string LastRunTime { get; set; } = "";
}
