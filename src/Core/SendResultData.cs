/*
 * One logged send attempt for a reception. Both timestamps default to the moment the object is
 * created.
 */
using System;

namespace Zenbetix.Core;

internal sealed class SendResultData
{
    public int Id { get; set; }
    public string ReceptionId { get; set; } = "";
    public string SendDate { get; set; } = "";
    /// <summary>
    /// Set to DateTime.Now at construction, not at send time, unless it is assigned afterwards.
    /// </summary>
    public DateTime SendDateStandard { get; set; } = DateTime.Now;
    public string StatusCode { get; set; } = "";
    public string Message { get; set; } = "";
    public bool IsSuccess { get; set; }
    public string CompositionId { get; set; } = "";
    public DateTime CreatedAt { get; set; } = DateTime.Now;
}
