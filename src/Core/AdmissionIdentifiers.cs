/*
 * Holds the identifiers for one admission; it counts as complete once CompositionUid has non-blank
 * text.
 */
namespace Zenbetix.Core;

internal sealed class AdmissionIdentifiers
{
    public string CompositionUid { get; set; } = "";
    public string MessageUid { get; set; } = "";
    public string PatientUid { get; set; } = "";

    public bool IsComplete => !string.IsNullOrWhiteSpace(CompositionUid);
}
