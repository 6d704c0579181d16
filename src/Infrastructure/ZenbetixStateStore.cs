using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

/// <summary>
/// The program's own state: settings by their SettingKeys, send results, the identifiers the
/// service gave each reception, and the timer's runs, kept in one JSON file under the user's local
/// application data. Instances are cheap; all of them share one lock, so they are safe across
/// threads.
/// </summary>
internal sealed class ZenbetixStateStore
{
    private static readonly SemaphoreSlim Gate = new(1, 1);
    private readonly string _folder;
    private readonly string _path;

    public ZenbetixStateStore()
    {
        _folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenbetix");
        _path = Path.Combine(_folder, "state.json");
    }

    /// <summary>
    /// Makes the folder and the file when missing. Callers run it often (the status timer every
    /// second), so an existing file is not read.
    /// </summary>
    public Task InitializeAsync() => File.Exists(_path) ? Task.CompletedTask : UseAsync(_ => true, save: false);

    public Task<AppSettings> LoadSettingsAsync() => UseAsync(state => new AppSettings
    {
        SiamId = state.Get(SettingKeys.SiamId, ""),
        UniversityId = state.Get(SettingKeys.UniversityId, ""),
        Pid = state.Get(SettingKeys.Pid, ""),
        Authorization = state.Get(SettingKeys.Authorization, ""),
        Username = state.Get(SettingKeys.Username, ""),
        Password = state.Get(SettingKeys.Password, ""),
        IsGovernmentalCenter = state.GetBool(SettingKeys.IsGovernmentalCenter, false),
        NationalCodeSource = state.Get(SettingKeys.NationalCodeSource, "Nic"),
        SendSigned = state.GetBool(SettingKeys.BoolSign, true),
        SendCompleted = state.GetBool(SettingKeys.BoolComplete, false),
        SendDelivered = state.GetBool(SettingKeys.BoolAnsDeliveryToAnswering, false),
        SendApproved = state.GetBool(SettingKeys.BoolApprove, false),
        SendBeta = state.GetBool(SettingKeys.BoolBeta, false),
        BetaText = state.Get(SettingKeys.BetaText, ""),
        RunAtStartup = state.GetBool(SettingKeys.RunAtStartup, false)
    }, save: false);

    public Task SaveSettingsAsync(AppSettings settings) => UseAsync(state =>
    {
        state.Settings[SettingKeys.SiamId] = settings.SiamId;
        state.Settings[SettingKeys.UniversityId] = settings.UniversityId;
        state.Settings[SettingKeys.Pid] = settings.Pid;
        state.Settings[SettingKeys.Authorization] = settings.Authorization;
        state.Settings[SettingKeys.Username] = settings.Username;
        state.Settings[SettingKeys.Password] = settings.Password;
        state.Settings[SettingKeys.IsGovernmentalCenter] = settings.IsGovernmentalCenter.ToString();
        state.Settings[SettingKeys.NationalCodeSource] = settings.NationalCodeSource;
        state.Settings[SettingKeys.BoolSign] = settings.SendSigned.ToString();
        state.Settings[SettingKeys.BoolComplete] = settings.SendCompleted.ToString();
        state.Settings[SettingKeys.BoolAnsDeliveryToAnswering] = settings.SendDelivered.ToString();
        state.Settings[SettingKeys.BoolApprove] = settings.SendApproved.ToString();
        state.Settings[SettingKeys.BoolBeta] = settings.SendBeta.ToString();
        state.Settings[SettingKeys.BetaText] = settings.BetaText;
        state.Settings[SettingKeys.RunAtStartup] = settings.RunAtStartup.ToString();
        return true;
    }, save: true);

    public Task<TimerSettings> LoadTimerSettingsAsync() => UseAsync(state =>
    {
        var defaults = new TimerSettings();
        return new TimerSettings
        {
            Enabled = state.GetBool(SettingKeys.TimerEnabled, defaults.Enabled),
            Time1 = state.Get(SettingKeys.TimerTime1, defaults.Time1),
            Time2 = state.Get(SettingKeys.TimerTime2, defaults.Time2),
            Time3 = state.Get(SettingKeys.TimerTime3, defaults.Time3),
            DaysBack = int.TryParse(state.Get(SettingKeys.TimerDaysBack, ""), out var daysBack) ? daysBack : defaults.DaysBack,
            Filter = ParseFilter(state.Get(SettingKeys.TimerFilter, ""), defaults.Filter),
            LastRunTime = state.Get(SettingKeys.LastRunTime, defaults.LastRunTime)
        };
    }, save: false);

    public Task SaveTimerSettingsAsync(TimerSettings settings) => UseAsync(state =>
    {
        state.Settings[SettingKeys.TimerEnabled] = settings.Enabled.ToString();
        state.Settings[SettingKeys.TimerTime1] = settings.Time1;
        state.Settings[SettingKeys.TimerTime2] = settings.Time2;
        state.Settings[SettingKeys.TimerTime3] = settings.Time3;
        state.Settings[SettingKeys.TimerDaysBack] = settings.DaysBack.ToString(CultureInfo.InvariantCulture);
        state.Settings[SettingKeys.TimerFilter] = settings.Filter.ToString();
        state.Settings[SettingKeys.LastRunTime] = settings.LastRunTime;
        return true;
    }, save: true);

    public Task SetLastRunTimeAsync(DateTime time) => UseAsync(state =>
        state.Settings[SettingKeys.LastRunTime] = time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), save: true);

    public Task<SendFilter> LoadManualSendFilterAsync() =>
        UseAsync(state => ParseFilter(state.Get(SettingKeys.ManualSendFilter, ""), SendFilter.Signed), save: false);

    public Task SaveManualSendFilterAsync(SendFilter filter) =>
        UseAsync(state => state.Settings[SettingKeys.ManualSendFilter] = filter.ToString(), save: true);

    /// <summary>
    /// Counts the distinct days in [from, to) with at least one successful send.
    /// </summary>
    public Task<int> GetSuccessfulSendDaysInMonthAsync(DateTime from, DateTime to) => UseAsync(state =>
        state.SendResults.Where(x => x.IsSuccess && x.SendDateStandard >= from && x.SendDateStandard < to)
            .Select(x => x.SendDateStandard.Date).Distinct().Count(), save: false);

    /// <summary>
    /// The timer's runs that started in [from, to), newest first.
    /// </summary>
    public Task<IReadOnlyList<TimerExecutionLog>> GetTimerExecutionLogsAsync(DateTime from, DateTime to) =>
        UseAsync<IReadOnlyList<TimerExecutionLog>>(state =>
            state.TimerLogs.Where(x => x.StartTime >= from && x.StartTime < to).OrderByDescending(x => x.StartTime).ToList(), save: false);

    public Task<TimerExecutionLog> StartTimerExecutionAsync() => UseAsync(state =>
    {
        var log = new TimerExecutionLog { Id = state.TimerLogs.Select(x => x.Id).DefaultIfEmpty().Max() + 1 };
        state.TimerLogs.Add(log);
        return log;
    }, save: true);

    public Task FinishTimerExecutionAsync(TimerExecutionLog log) => UseAsync(state =>
    {
        log.EndTime ??= DateTime.Now;
        state.TimerLogs.RemoveAll(x => x.Id == log.Id);
        state.TimerLogs.Add(log);
        return true;
    }, save: true);

    public Task AddSendResultAsync(SendResultData result) => UseAsync(state =>
    {
        result.Id = state.SendResults.Select(x => x.Id).DefaultIfEmpty().Max() + 1;
        state.SendResults.Add(result);
        return true;
    }, save: true);

    public Task<AdmissionIdentifiers?> GetAdmissionIdentifiersAsync(string receptionId) => UseAsync(state =>
    {
        var row = state.Receptions.FirstOrDefault(x => x.ReceptionId == receptionId);
        return row is null ? null : new AdmissionIdentifiers
        {
            CompositionUid = row.AdmissionCompositionUid,
            MessageUid = row.AdmissionMessageUid,
            PatientUid = row.PatientUid
        };
    }, save: false);

    public Task SaveAdmissionIdentifiersAsync(string receptionId, AdmissionIdentifiers identifiers) => UseAsync(state =>
    {
        var row = state.GetReception(receptionId);
        row.AdmissionCompositionUid = identifiers.CompositionUid;
        row.AdmissionMessageUid = identifiers.MessageUid;
        row.PatientUid = identifiers.PatientUid;
        row.ReceptionSentAt = row.UpdatedAt;
        return true;
    }, save: true);

    public Task SaveResultCompositionUidAsync(string receptionId, string compositionUid) => UseAsync(state =>
    {
        state.Settings[SettingKeys.ResultCompositionUid(receptionId)] = compositionUid;
        var row = state.GetReception(receptionId);
        row.ResultSentAt = row.UpdatedAt;
        return true;
    }, save: true);

    /// <summary>
    /// The send results kept in [from, to), in the order they were sent.
    /// </summary>
    public Task<IReadOnlyList<LegacySendResultReportRow>> GetSendResultsAsync(DateTime from, DateTime to) =>
        UseAsync<IReadOnlyList<LegacySendResultReportRow>>(state => state.SendResults
            .Where(x => x.SendDateStandard >= from && x.SendDateStandard < to)
            .Select(x => new LegacySendResultReportRow
            {
                ReceptionId = x.ReceptionId,
                SendDate = x.SendDate,
                SendDateStandard = x.SendDateStandard,
                IsSuccess = x.IsSuccess,
                StatusCode = x.StatusCode,
                Message = x.Message,
                CompositionId = x.CompositionId,
                CreatedAt = x.CreatedAt
            }).ToList(), save: false);

    /// <summary>
    /// The receptions first kept in [from, to), with the result composition UID each one got.
    /// </summary>
    public Task<IReadOnlyList<ReceptionCompositionReportRow>> GetReceptionCompositionsAsync(DateTime from, DateTime to) =>
        UseAsync<IReadOnlyList<ReceptionCompositionReportRow>>(state => state.Receptions
            .Where(x => x.CreatedAt >= from && x.CreatedAt < to)
            .Select(x =>
            {
                x.ResultCompositionUid = state.Get(SettingKeys.ResultCompositionUid(x.ReceptionId), "");
                return x;
            }).ToList(), save: false);

    private static SendFilter ParseFilter(string value, SendFilter fallback) =>
        Enum.TryParse(value, out SendFilter filter) && Enum.IsDefined(typeof(SendFilter), filter) ? filter : fallback;

    private async Task<T> UseAsync<T>(Func<StateData, T> action, bool save)
    {
        await Gate.WaitAsync().ConfigureAwait(false);
        try
        {
            Directory.CreateDirectory(_folder);
            var state = File.Exists(_path)
                ? JsonConvert.DeserializeObject<StateData>(File.ReadAllText(_path)) ?? new StateData()
                : new StateData();
            var result = action(state);
            if (save || !File.Exists(_path))
            {
                // Written beside the file and then moved over it, so a reader never sees half a file.
                var temporary = _path + ".tmp";
                File.WriteAllText(temporary, JsonConvert.SerializeObject(state, Formatting.Indented));
                if (File.Exists(_path)) File.Delete(_path);
                File.Move(temporary, _path);
            }
            return result;
        }
        finally
        {
            Gate.Release();
        }
    }

    private sealed class StateData
    {
        public Dictionary<string, string> Settings { get; set; } = new();
        public List<SendResultData> SendResults { get; set; } = new();
        public List<ReceptionCompositionReportRow> Receptions { get; set; } = new();
        public List<TimerExecutionLog> TimerLogs { get; set; } = new();

        public string Get(string key, string fallback) => Settings.TryGetValue(key, out var value) ? value : fallback;

        public bool GetBool(string key, bool fallback) => bool.TryParse(Get(key, ""), out var value) ? value : fallback;

        public ReceptionCompositionReportRow GetReception(string receptionId)
        {
            var now = DateTime.Now;
            var row = Receptions.FirstOrDefault(x => x.ReceptionId == receptionId);
            if (row is null)
            {
                row = new ReceptionCompositionReportRow { ReceptionId = receptionId, CreatedAt = now };
                Receptions.Add(row);
            }
            row.UpdatedAt = now;
            return row;
        }
    }
}
