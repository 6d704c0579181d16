/*
 * Report row that joins a reception with its admission and result identifiers and send times. Any
 * of the dates may be null.
 */
using System;

namespace Zenbetix.Infrastructure;

internal sealed class ReceptionCompositionReportRow
{
    public string ReceptionId { get; set; } = "";
    public string AdmissionCompositionUid { get; set; } = "";
    public string AdmissionMessageUid { get; set; } = "";
    public string PatientUid { get; set; } = "";
    public string ResultCompositionUid { get; set; } = "";
    public DateTime? ReceptionSentAt { get; set; }
    public DateTime? ResultSentAt { get; set; }
    public DateTime? CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }
}
