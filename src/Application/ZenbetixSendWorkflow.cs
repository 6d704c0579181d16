using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenbetix.Core;
using Zenbetix.Infrastructure;

namespace Zenbetix.Application;

/// <summary>
/// One send run: finds the receptions in the range, authenticates, then sends each reception's
/// admission (unless the store already holds its identifiers) and its lab results, keeping every
/// outcome in the store.
/// </summary>
internal sealed class ZenbetixSendWorkflow
{
    private const int MaxAttempts = 3;
    private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(2);
    private readonly ReceptionQueryService _queryService;
    private readonly ZenbetixAuthService _authService;
    private readonly AdmissionSender _admissionSender;
    private readonly LabResultSender _labResultSender;
    private readonly ZenbetixPayloadMapper _mapper;
    private readonly ZenbetixStateStore _store;

    public ZenbetixSendWorkflow(ReceptionQueryService queryService, ZenbetixAuthService authService, AdmissionSender admissionSender, LabResultSender labResultSender, ZenbetixPayloadMapper mapper, ZenbetixStateStore store)
    {
        _queryService = queryService;
        _authService = authService;
        _admissionSender = admissionSender;
        _labResultSender = labResultSender;
        _mapper = mapper;
        _store = store;
    }

    public async Task<WorkflowProgress> RunAsync(PersianDate from, PersianDate to, SendFilter filter, IProgress<WorkflowProgress> progress, bool recordTimerExecution, CancellationToken cancellationToken)
    {
        await _store.InitializeAsync();
        var settings = await _store.LoadSettingsAsync();
        var log = recordTimerExecution ? await _store.StartTimerExecutionAsync() : null;
        int total = 0, processed = 0, successful = 0, failed = 0;
        WorkflowProgress Report(string message)
        {
            var current = new WorkflowProgress { Total = total, Processed = processed, Successful = successful, Failed = failed, Message = message };
            progress.Report(current);
            return current;
        }

        try
        {
            var status = new ImmediateProgress<string>(message => Report(message));
            var receptions = await _queryService.FindEligibleReceptionsAsync(from, to, filter, status, cancellationToken);
            total = receptions.Count;
            Report($"{total} پذیرش برای ارسال پیدا شد");
            if (total == 0)
            {
                await FinishAsync(log, "NoData", 0, 0, 0, "");
                return new WorkflowProgress { Message = "پذیرشی برای ارسال پیدا نشد" };
            }

            var session = await _authService.GetTokenAsync(settings, status, cancellationToken);
            foreach (var reception in receptions)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var error = await SendReceptionAsync(reception, settings, session, cancellationToken);
                processed++;
                if (error is null) successful++;
                else failed++;
                Report(error is null ? $"پذیرش {reception.Key} ارسال شد" : $"ارسال پذیرش {reception.Key} ناموفق بود: {error}");
            }

            await FinishAsync(log, failed == 0 ? "Completed" : "CompletedWithErrors", total, successful, failed, "");
            return new WorkflowProgress { Total = total, Processed = processed, Successful = successful, Failed = failed, Message = "پایان" };
        }
        catch (Exception ex)
        {
            await FinishAsync(log, "Failed", total, successful, failed, ex is OperationCanceledException ? "لغو شد" : ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Returns null when the reception's lab results were accepted, otherwise why not.
    /// </summary>
    private async Task<string?> SendReceptionAsync(IGrouping<string, LabReceptionRow> reception, AppSettings settings, ZenbetixApiSession session, CancellationToken cancellationToken)
    {
        ApiSendResult result;
        try
        {
            var identifiers = await _store.GetAdmissionIdentifiersAsync(reception.Key);
            if (identifiers is not { IsComplete: true })
            {
                result = await SendWithRetryAsync(_admissionSender, _mapper.MapAdmission(reception, settings), settings, session, cancellationToken);
                if (!result.IsSuccess)
                {
                    await KeepResultAsync(reception.Key, result);
                    return result.Message;
                }

                identifiers = new AdmissionIdentifiers { CompositionUid = result.CompositionUid, MessageUid = result.MessageUid, PatientUid = result.PatientUid };
                await _store.SaveAdmissionIdentifiersAsync(reception.Key, identifiers);
            }

            result = await SendWithRetryAsync(_labResultSender, _mapper.MapLabResult(reception, settings, identifiers), settings, session, cancellationToken);
            if (result.IsSuccess) await _store.SaveResultCompositionUidAsync(reception.Key, result.CompositionUid);
        }
        catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
        {
            result = new ApiSendResult { Message = ex.Message };
        }

        await KeepResultAsync(reception.Key, result);
        return result.IsSuccess ? null : result.Message;
    }

    private static async Task<ApiSendResult> SendWithRetryAsync(ZenbetixPayloadSender sender, string payload, AppSettings settings, ZenbetixApiSession session, CancellationToken cancellationToken)
    {
        for (var attempt = 1; ; attempt++)
        {
            var result = await sender.SendAsync(payload, session, settings.IsGovernmentalCenter, cancellationToken);
            if (attempt == MaxAttempts || !ZenbetixResponseParser.LooksTransient(result)) return result;
            await Task.Delay(RetryDelay, cancellationToken);
        }
    }

    private Task KeepResultAsync(string receptionId, ApiSendResult result)
    {
        var now = DateTime.Now;
        return _store.AddSendResultAsync(new SendResultData
        {
            ReceptionId = receptionId,
            SendDate = PersianDate.FromDateTime(now).ToString(),
            SendDateStandard = now,
            StatusCode = result.StatusCode,
            Message = result.Message,
            IsSuccess = result.IsSuccess,
            CompositionId = result.CompositionUid,
            CreatedAt = now
        });
    }

    private async Task FinishAsync(TimerExecutionLog? log, string status, int total, int successful, int failed, string error)
    {
        if (log is null) return;
        log.Status = status;
        log.TotalRecords = total;
        log.SuccessfulRecords = successful;
        log.FailedRecords = failed;
        log.ErrorMessage = error;
        log.EndTime = DateTime.Now;
        await _store.FinishTimerExecutionAsync(log);
    }
}
