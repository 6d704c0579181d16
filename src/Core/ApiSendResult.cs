/*
 * Result of one API send: success flag, status, message, the returned identifiers and the raw
 * response body.
 */
namespace Zenbetix.Core;

internal sealed class ApiSendResult
{
    public bool IsSuccess { get; init; }
    public string StatusCode { get; init; } = "";
    public string Message { get; init; } = "";
    public string CompositionUid { get; init; } = "";
    public string MessageUid { get; init; } = "";
    public string PatientUid { get; init; } = "";
    public string RawResponse { get; init; } = "";
}
