/*
 * Flat report row for a past send result. Its dates are nullable, so missing values can be held.
 */
using System;

namespace Zenbetix.Infrastructure;

internal sealed class LegacySendResultReportRow
{
    public string ReceptionId { get; set; } = "";
    public string SendDate { get; set; } = "";
    public DateTime? SendDateStandard { get; set; }
    public bool IsSuccess { get; set; }
    public string StatusCode { get; set; } = "";
    public string Message { get; set; } = "";
    public string CompositionId { get; set; } = "";
    public DateTime? CreatedAt { get; set; }
}
