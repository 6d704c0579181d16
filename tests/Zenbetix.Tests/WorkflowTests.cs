using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenbetix.Application;
using Zenbetix.Core;
using Zenbetix.Infrastructure;

namespace Zenbetix.Tests;

[Collection("stand-ins")]
public sealed class WorkflowTests : IDisposable
{
    private static readonly PersianDate From = new(1404, 1, 1);
    private static readonly PersianDate To = new(1404, 2, 31);
    private readonly HttpClient _gateway = new() { BaseAddress = new Uri("http://127.0.0.1:5080") };
    private readonly ZenbetixStateStore _store;
    private readonly List<WorkflowProgress> _reports = new();

    public WorkflowTests()
    {
        StandIn.WriteUdl(StandInsFixture.LaboratoryPort);
        StandIn.UseEmptyStore();
        _store = new ZenbetixStateStore();
        _gateway.PostAsync("/_test/reset", null).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public async Task SendsEachReceptionKeepsTheOutcomeAndNeverSendsAnAdmissionTwice()
    {
        await _store.SaveSettingsAsync(new AppSettings { SiamId = "siam-1", UniversityId = "uni-1" });

        var summary = await RunAsync(SendFilter.Signed, recordTimerExecution: true);

        Assert.Equal((3, 3, 2, 1), (summary.Total, summary.Processed, summary.Successful, summary.Failed));
        Assert.Contains(_reports, x => x.Message.Contains(ZenbetixDefaults.LaboratoryUdlFileName));
        Assert.Contains(_reports, x => x.Message.Contains("ارسال پذیرش 14040100004 ناموفق بود") && x.Message.Contains("معتبر نیست"));
        var received = await ReceivedAsync();
        // The invalid national code of 14040100004 fails it before any call.
        Assert.Equal(new[] { "14040100001", "14040100001", "14040200001", "14040200001" }, received.Select(x => (string)x["body"]!["Admission"]!["ReceptionId"]!));
        Assert.All(received, x => Assert.StartsWith("/ZenbetixGateway/", (string)x["path"]!));
        var tests = (JArray)received[1]["body"]!["Tests"]!;
        Assert.Equal(new[] { "12.5", "Positive" }, tests.Select(x => (string)x["Result"]!));
        Assert.Equal((string)received[1]["body"]!["Admission"]!["CompositionUID"]!, (await _store.GetAdmissionIdentifiersAsync("14040100001"))!.CompositionUid);

        var today = DateTime.Today;
        var results = await _store.GetSendResultsAsync(today, today.AddDays(1));
        Assert.Equal(new[] { true, false, true }, results.Select(x => x.IsSuccess));
        Assert.Single(await _store.GetReceptionCompositionsAsync(today, today.AddDays(1)), x => x.ReceptionId == "14040200001" && x.ResultCompositionUid != "");
        var log = Assert.Single(await _store.GetTimerExecutionLogsAsync(today, today.AddDays(1)));
        Assert.Equal(("CompletedWithErrors", 3, 2, 1), (log.Status, log.TotalRecords, log.SuccessfulRecords, log.FailedRecords));

        await RunAsync(SendFilter.Signed);
        var paths = (await ReceivedAsync()).Select(x => (string)x["path"]!).ToList();
        Assert.Equal(2, paths.Count(x => x.EndsWith("/Admission")));
        Assert.Equal(4, paths.Count(x => x.EndsWith("/LabResult")));
    }

    [Fact]
    public async Task GovernmentalCenterSendsStraightToTheGateway()
    {
        await _store.SaveSettingsAsync(GovernmentalSettings("ministry-pass"));

        var summary = await RunAsync(SendFilter.DeliveredToAnswering);

        Assert.Equal((1, 1, 0), (summary.Total, summary.Successful, summary.Failed));
        var received = await ReceivedAsync();
        Assert.Equal(new[] { "/api/client/apim/v1/mohmeservices/gwHisLive/HISLiveAdmission", "/api/client/apim/v1/zenbetix/gwlaboratoryresult/LISSaveLaboratoryResult" },
            received.Select(x => (string)x["path"]!));
        Assert.Equal("pid-1", (string)received[0]["body"]!["Center"]!["Pid"]!);
    }

    [Fact]
    public async Task TemporaryFailureIsTriedAgain()
    {
        await _store.SaveSettingsAsync(new AppSettings { SiamId = "siam-1", UniversityId = "uni-1" });
        (await _gateway.PostAsync("/_test/fail?count=1&status=503", null)).EnsureSuccessStatusCode();

        var summary = await RunAsync(SendFilter.DeliveredToAnswering);

        Assert.Equal(1, summary.Successful);
        Assert.Equal(new[] { 503, 200, 200 }, (await ReceivedAsync()).Select(x => (int)x["status"]!));
    }

    [Fact]
    public async Task AuthenticationFailureEndsTheRunWithItsMessage()
    {
        await _store.SaveSettingsAsync(GovernmentalSettings("wrong-pass"));

        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => RunAsync(SendFilter.Signed, recordTimerExecution: true));

        Assert.Contains("401", error.Message);
        Assert.Contains(_reports, x => x.Message == error.Message);
        Assert.Empty(await ReceivedAsync());
        var log = Assert.Single(await _store.GetTimerExecutionLogsAsync(DateTime.Today, DateTime.Today.AddDays(1)));
        Assert.Equal(("Failed", error.Message), (log.Status, log.ErrorMessage));
    }

    [Fact]
    public async Task CancellationStopsBeforeTheNextReception()
    {
        await _store.SaveSettingsAsync(new AppSettings { SiamId = "siam-1", UniversityId = "uni-1" });
        using var cancellation = new CancellationTokenSource();

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
            RunAsync(SendFilter.Signed, cancellationToken: cancellation.Token, onProgress: x => { if (x.Processed == 1) cancellation.Cancel(); }));

        Assert.Equal(2, (await ReceivedAsync()).Count);
        Assert.Single(await _store.GetSendResultsAsync(DateTime.Today, DateTime.Today.AddDays(1)));
    }

    [Fact]
    public void ReplyWhoseCompositionUidIsNullIsNoSuccess()
    {
        using var response = new HttpResponseMessage(System.Net.HttpStatusCode.OK);

        var result = ZenbetixResponseParser.Parse(response, "{\"CompositionUID\":null,\"MessageUID\":\"m-1\"}");

        Assert.False(result.IsSuccess);
        Assert.Equal("", result.CompositionUid);
    }

    public void Dispose() => _gateway.Dispose();

    private static AppSettings GovernmentalSettings(string password) => new()
    {
        SiamId = "siam-1",
        UniversityId = "uni-1",
        IsGovernmentalCenter = true,
        Pid = "pid-1",
        Username = "ministry-user",
        Password = password,
        Authorization = "Basic Y2xpZW50OnNlY3JldA=="
    };

    /// <summary>
    /// Joins the parts as MainForm.CreateWorkflow does.
    /// </summary>
    private Task<WorkflowProgress> RunAsync(SendFilter filter, bool recordTimerExecution = false, CancellationToken cancellationToken = default, Action<WorkflowProgress>? onProgress = null)
    {
        var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };
        var workflow = new ZenbetixSendWorkflow(
            new ReceptionQueryService(new LaboratoryConnectionFactory()),
            new ZenbetixAuthService(httpClient),
            new AdmissionSender(httpClient),
            new LabResultSender(httpClient),
            new ZenbetixPayloadMapper(),
            new ZenbetixStateStore());
        return workflow.RunAsync(From, To, filter, new ImmediateProgress<WorkflowProgress>(x => { _reports.Add(x); onProgress?.Invoke(x); }), recordTimerExecution, cancellationToken);
    }

    private async Task<List<JToken>> ReceivedAsync() =>
        JArray.Parse(await _gateway.GetStringAsync("/_test/received")).ToList();
}
