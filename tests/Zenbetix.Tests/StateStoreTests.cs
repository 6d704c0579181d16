using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zenbetix.Core;
using Zenbetix.Infrastructure;

namespace Zenbetix.Tests;

public sealed class StateStoreTests
{
    public StateStoreTests()
    {
        StandIn.UseEmptyStore();
    }

    [Fact]
    public async Task SettingsTimerSettingsAndManualFilterComeBackFromANewStore()
    {
        var store = new ZenbetixStateStore();
        await store.InitializeAsync();
        Assert.Equal(SendFilter.Signed, await store.LoadManualSendFilterAsync());
        await store.SaveSettingsAsync(new AppSettings { SiamId = "siam-1", UniversityId = "uni-1", IsGovernmentalCenter = true, NationalCodeSource = "BookNum", SendSigned = false, SendBeta = true, RunAtStartup = true });
        await store.SaveTimerSettingsAsync(new TimerSettings { Enabled = true, Time1 = "08:30", DaysBack = 2, Filter = SendFilter.Approved });
        await store.SaveManualSendFilterAsync(SendFilter.DeliveredToAnswering);
        await store.SetLastRunTimeAsync(new DateTime(2026, 1, 2, 3, 4, 5));

        var reopened = new ZenbetixStateStore();
        await reopened.InitializeAsync();
        var settings = await reopened.LoadSettingsAsync();
        Assert.Equal(("siam-1", "uni-1", true, "BookNum", false, true, true),
            (settings.SiamId, settings.UniversityId, settings.IsGovernmentalCenter, settings.NationalCodeSource, settings.SendSigned, settings.SendBeta, settings.RunAtStartup));
        var timer = await reopened.LoadTimerSettingsAsync();
        Assert.Equal((true, "08:30", "14:00", 2, SendFilter.Approved, "2026-01-02 03:04:05"),
            (timer.Enabled, timer.Time1, timer.Time2, timer.DaysBack, timer.Filter, timer.LastRunTime));
        Assert.Equal(SendFilter.DeliveredToAnswering, await reopened.LoadManualSendFilterAsync());
    }

    [Fact]
    public async Task MonthlyCountAndSendResultReportKeepTheirRange()
    {
        var store = new ZenbetixStateStore();
        var from = new DateTime(2026, 3, 21);
        var to = new DateTime(2026, 4, 21);
        async Task Add(DateTime time, bool success) =>
            await store.AddSendResultAsync(new SendResultData { ReceptionId = "R" + time.Ticks, SendDateStandard = time, IsSuccess = success });
        await Add(from.AddTicks(-1), true);
        await Add(from, true);
        await Add(from.AddHours(5), true);
        await Add(from.AddDays(1), false);
        await Add(to.AddTicks(-1), true);
        await Add(to, true);

        // The first day counts once, the failed day not at all, and the last moment before "to"
        // counts as a day of its own.
        Assert.Equal(2, await store.GetSuccessfulSendDaysInMonthAsync(from, to));
        var report = await store.GetSendResultsAsync(from, to);
        Assert.Equal(new[] { from, from.AddHours(5), from.AddDays(1), to.AddTicks(-1) }, report.Select(x => x.SendDateStandard!.Value));
        Assert.Equal(new[] { true, true, false, true }, report.Select(x => x.IsSuccess));
    }

    [Fact]
    public async Task TimerLogsAndCompositionsKeepTheirRange()
    {
        var store = new ZenbetixStateStore();
        var from = new DateTime(2026, 5, 1);
        var to = new DateTime(2026, 5, 2);
        foreach (var start in new[] { from.AddTicks(-1), from, from.AddHours(12), to })
        {
            var log = await store.StartTimerExecutionAsync();
            log.StartTime = start;
            log.Status = "Completed";
            await store.FinishTimerExecutionAsync(log);
        }

        var logs = await store.GetTimerExecutionLogsAsync(from, to);
        Assert.Equal(new[] { from.AddHours(12), from }, logs.Select(x => x.StartTime));
        Assert.All(logs, x => Assert.Equal("Completed", x.Status));

        await store.SaveAdmissionIdentifiersAsync("14040100001", new AdmissionIdentifiers { CompositionUid = "adm-1", PatientUid = "pat-1" });
        await store.SaveResultCompositionUidAsync("14040100001", "res-1");
        var today = DateTime.Today;
        var row = Assert.Single(await store.GetReceptionCompositionsAsync(today, today.AddDays(1)));
        Assert.Equal(("adm-1", "pat-1", "res-1"), (row.AdmissionCompositionUid, row.PatientUid, row.ResultCompositionUid));
        Assert.Empty(await store.GetReceptionCompositionsAsync(today.AddDays(1), today.AddDays(2)));
        Assert.Equal("adm-1", (await new ZenbetixStateStore().GetAdmissionIdentifiersAsync("14040100001"))!.CompositionUid);
    }
}
