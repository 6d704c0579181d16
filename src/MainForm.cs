using System;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Zenbetix.Application;
using Zenbetix.Core;
using Zenbetix.Infrastructure;
using Zenbetix.UI;

namespace Zenbetix;

public partial class MainForm : Form
{
    private CancellationTokenSource? _cancellationTokenSource;
    /// <summary>
    /// MaxValue means nothing is scheduled. UpdateTimerStatusAsync fills it in when it finds that
    /// value while the timer is enabled.
    /// </summary>
    private DateTime _nextSendExecutionTime = DateTime.MaxValue;
    private bool _isRunning;
    private bool _isTimerSendInProgress;
    private bool _closingForUpdate;
    private bool _updateBlinkState;
    private bool _timerEnabledForClosePrompt;
    private bool _isCheckingOnlineMessage;
    private bool _suppressFilterSave;
    private bool _filterPersistenceReady;
    private readonly UpdateService _updateService = new UpdateService();
    private readonly OnlineMessageService _onlineMessageService = new OnlineMessageService();

    public MainForm()
    {
        InitializeComponent();
        InitializeFilterCombo();
        InitializeDates();
        InitializeVersionLabel();
        _updateService.UpdateAvailableChanged += UpdateService_UpdateAvailableChanged;
        AppendLog("آماده شروع", LogSeverity.Auto);
        timerStatusTimer.Start();
        updateCheckTimer.Start();
        messageCheckTimer.Start();
        // 518 is the height with the warning banner hidden.
        Height = 518;
        _ = RefreshOnlineMessageAsync();
        // The send timer starts only after its settings are loaded here. Errors are caught inside,
        // so the discarded task does not fault unobserved.
        _ = InitializeBackgroundFeaturesAsync();
    }

    private void InitializeFilterCombo()
    {
        filterComboBox.Items.Clear();
        filterComboBox.Items.AddRange(new object[]
        {
            new FilterItem("امضا شده", SendFilter.Signed),
            new FilterItem("کامل", SendFilter.Completed),
            new FilterItem("تحویل جواب", SendFilter.DeliveredToAnswering),
            new FilterItem("تایید شده", SendFilter.Approved),
            new FilterItem("Beta", SendFilter.Beta)
        });
    }

    private void InitializeDates()
    {
        var today = PersianDate.Today;
        toDateInput.Value = today;
        fromDateInput.Value = today.AddDays(-7);
    }

    private void InitializeVersionLabel()
    {
        var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(3) ?? "1.0.0";
        versionLabel.Text = "نگارش " + version;
    }

    private async Task StartAsync(bool clearLogs = true, bool silent = false, bool recordTimerExecution = false)
    {
        // Each check stops the run before any state changes. Silent (timer) runs log the problem
        // instead of showing a dialog.
        if (!fromDateInput.TryGetValue(out var from) || !toDateInput.TryGetValue(out var to))
        {
            if (silent) AppendLog("بازه تاریخ شمسی معتبر نیست.", LogSeverity.Error);
            else MessageBox.Show("بازه تاریخ شمسی معتبر نیست", "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            return;
        }
        if (from.ToDateTime() > to.ToDateTime())
        {
            if (silent) AppendLog("تاریخ شروع نباید بعد از تاریخ پایان باشد.", LogSeverity.Error);
            else MessageBox.Show("تاریخ شروع نباید بعد از تاریخ پایان باشد", "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            return;
        }
        if (filterComboBox.SelectedItem is not FilterItem filterItem)
        {
            if (silent) AppendLog("فیلتر ارسال انتخاب نشده است.", LogSeverity.Error);
            else MessageBox.Show("فیلتر ارسال انتخاب نشده است", "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            return;
        }

        if (clearLogs) logTextBox.Clear();
        SetRunningState(true);
        ResetProgress();
        // A new token source is created per run. The start button cancels it, and EndRun disposes
        // it.
        _cancellationTokenSource = new CancellationTokenSource();

        try
        {
            using var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };
            var workflow = CreateWorkflow(httpClient);
            var progress = new ImmediateProgress<WorkflowProgress>(UpdateProgress);
            var filter = filterItem.Value;
            // ConfigureAwait(true) resumes on the UI thread, which the log and controls below
            // require.
            var summary = await workflow.RunAsync(from, to, filter, progress, recordTimerExecution, _cancellationTokenSource.Token).ConfigureAwait(true);
            AppendLog($"پایان. کل: {summary.Total}، پردازش شده: {summary.Processed}، موفق: {summary.Successful}، ناموفق: {summary.Failed}", summary.Failed == 0 ? LogSeverity.Success : LogSeverity.Error);
        }
        catch (OperationCanceledException)
        {
            ShowRunError("لغو شد", "عملیات لغو شد.", silent ? null : "عملیات لغو شد.");
        }
        catch (Exception ex)
        {
            ShowRunError("خطا", "خطا: " + ex.Message, silent ? null : ex.Message);
        }
        finally
        {
            // Runs after success, cancellation or error, so the buttons always come back and the
            // monthly rate is refreshed.
            EndRun();
            await UpdateMonthlySuccessPercentageAsync();
        }
    }

    private void ShowRunError(string status, string logMessage, string? dialogMessage = null)
    {
        RunOnUiThread(() =>
        {
            AppendLog(logMessage, LogSeverity.Error);
            // Silent runs pass null here, so they only log.
            if (dialogMessage is not null)
                MessageBox.Show(this, dialogMessage, "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
        });
    }

    private void EndRun()
    {
        RunOnUiThread(() =>
        {
            SetRunningState(false);
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        });
    }

    private void RunOnUiThread(Action action)
    {
        if (InvokeRequired) Invoke(action);
        else action();
    }

    private ZenbetixSendWorkflow CreateWorkflow(HttpClient httpClient)
    {
        // One client with a 120-second timeout is shared by authentication and both senders; each
        // run builds it fresh and disposes it at its end.
        var store = new ZenbetixStateStore();
        var connectionFactory = new LaboratoryConnectionFactory();
        return new ZenbetixSendWorkflow(
            new ReceptionQueryService(connectionFactory),
            new ZenbetixAuthService(httpClient),
            new AdmissionSender(httpClient),
            new LabResultSender(httpClient),
            new ZenbetixPayloadMapper(),
            store);
    }

    private async Task OpenSettingsAsync()
    {
        var store = new ZenbetixStateStore();
        await store.InitializeAsync();
        var settings = await store.LoadSettingsAsync();
        using var dialog = new SettingsForm(settings);
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            await store.SaveSettingsAsync(dialog.Settings);
            ApplyRunAtStartup(dialog.Settings.RunAtStartup);
            AppendLog("تنظیمات ذخیره شد.", LogSeverity.Success);
        }
    }

    private async Task InitializeBackgroundFeaturesAsync()
    {
        try
        {
            var store = new ZenbetixStateStore();
            await store.InitializeAsync();
            var app = await store.LoadSettingsAsync();
            var timer = await store.LoadTimerSettingsAsync();
            var savedFilter = await store.LoadManualSendFilterAsync();

            RunOnUiThread(() =>
            {
                // Persistence is switched on only after the saved filter is selected. Otherwise
                // this selection change would write the value straight back.
                SelectFilter(savedFilter);
                _filterPersistenceReady = true;
            });
            _timerEnabledForClosePrompt = timer.Enabled;
            ApplyRunAtStartup(app.RunAtStartup);
            if (timer.Enabled) StartSendTimer(); else StopSendTimer();
            await UpdateMonthlySuccessPercentageAsync();
            await _updateService.CheckForUpdatesSilentlyAsync();
        }
        catch (Exception ex)
        {
            RunOnUiThread(() =>
            {
                // On failure the filter falls back to Signed, and saving is still enabled so later
                // user choices persist.
                if (filterComboBox.SelectedIndex < 0) SelectFilter(SendFilter.Signed);
                _filterPersistenceReady = true;
            });
            AppendLog("خطا در آماده‌سازی سرویس‌های پس‌زمینه: " + ex.Message, LogSeverity.Error);
        }
    }

    private void StartSendTimer()
    {
        _ = ScheduleNextSendExecution();
        sendTimer.Start();
    }

    private void StopSendTimer()
    {
        sendTimer.Stop();
        _nextSendExecutionTime = DateTime.MaxValue;
    }

    private async void sendTimer_Tick(object? sender, EventArgs e)
    {
        var now = DateTime.Now;
        // This tick runs every second. A due run waits while a manual or earlier timer send is
        // still going. The time is not advanced, so it starts on the first tick after that send
        // ends.
        if (now < _nextSendExecutionTime || _isTimerSendInProgress || _isRunning) return;

        _isTimerSendInProgress = true;
        try
        {
            await ExecuteTimerSendAsync();
        }
        finally
        {
            _isTimerSendInProgress = false;
            // Runs even when the send threw or settings were disabled, so the schedule keeps
            // advancing.
            _ = ScheduleNextSendExecution();
        }
    }

    private async Task ExecuteTimerSendAsync()
    {
        var store = new ZenbetixStateStore();
        await store.InitializeAsync();
        var settings = await store.LoadTimerSettingsAsync();
        if (!settings.Enabled) return;

        // The run time is stored before sending, so it is recorded even if the send fails.
        await store.SetLastRunTimeAsync(DateTime.Now);
        var to = PersianDate.Today;
        // DaysBack 3 on a given day sends from three days earlier up to today.
        var from = to.AddDays(-settings.DaysBack);
        // The timer run writes its range and filter into the manual controls because StartAsync
        // reads its input from them.
        fromDateInput.Value = from;
        toDateInput.Value = to;
        // Goes through SelectFilter so the timer's filter is not saved as the user's manual
        // choice.
        SelectFilter(settings.Filter);
        AppendLog("اجرای خودکار تایمر شروع شد", LogSeverity.Auto);
        await StartAsync(clearLogs: false, silent: true, recordTimerExecution: true);
    }

    private async void timerStatusTimer_Tick(object? sender, EventArgs e)
    {
        await UpdateTimerStatusAsync();
    }

    private async Task UpdateTimerStatusAsync()
    {
        try
        {
            var store = new ZenbetixStateStore();
            await store.InitializeAsync();
            var settings = await store.LoadTimerSettingsAsync();
            _timerEnabledForClosePrompt = settings.Enabled;
            if (!settings.Enabled)
            {
                timerStatusLine1Label.Text = "تایمر غیرفعال";
                timerStatusLine2Label.Text = "";
                return;
            }

            // No valid time slot leaves MaxValue in place.
            if (_nextSendExecutionTime == DateTime.MaxValue)
                _nextSendExecutionTime = CalculateNextExecution(settings);

            var next = _nextSendExecutionTime;
            var left = next - DateTime.Now;
            // Hours, minutes and seconds are enough because the next run is never more than a day
            // away.
            timerStatusLine1Label.Text = left.TotalSeconds > 0 ? $"بعدی {left.Hours:00}:{left.Minutes:00}:{left.Seconds:00}" : "در حال اجرا";
            timerStatusLine2Label.Text = $"ارسال از {settings.DaysBack} روز قبل";
        }
        catch
        {
            timerStatusLine1Label.Text = "خطا در تایمر";
        }
    }

    private async Task ScheduleNextSendExecution()
    {
        // Nothing is due until the new time is in place, so no tick reads the past one. The next
        // time is computed from freshly loaded settings on a pool thread and stored on the UI
        // thread.
        _nextSendExecutionTime = DateTime.MaxValue;
        _nextSendExecutionTime = await Task.Run(async () =>
        {
            var store = new ZenbetixStateStore();
            await store.InitializeAsync();
            var settings = await store.LoadTimerSettingsAsync();
            return settings.Enabled ? CalculateNextExecution(settings) : DateTime.MaxValue;
        });
    }

    private static DateTime CalculateNextExecution(TimerSettings settings) => CalculateNextExecution(settings, DateTime.Now);

    private static DateTime CalculateNextExecution(TimerSettings settings, DateTime now)
    {
        // Up to three slots. Unparsable or blank entries are dropped and the rest sorted, so the
        // order they were entered in does not matter.
        var times = new[] { settings.Time1, settings.Time2, settings.Time3 }
            .Select(x => TryParseTimerTime(x, now, out var time) ? time : (TimeSpan?)null)
            .Where(x => x.HasValue)
            .Select(x => x!.Value)
            .OrderBy(x => x)
            .ToList();
        // With no usable slot the result is MaxValue, which means no run is scheduled.
        if (times.Count == 0) return DateTime.MaxValue;

        var currentTime = now.TimeOfDay;
        var today = now.Date;
        // The match is strictly later than now, so a slot equal to the current time moves on to
        // the next one. A zero TimeSpan can never be strictly later, so default safely means "none
        // left today". With 08:00, 14:00 and 20:00, at 15:30 this gives 20:00 today; at 21:00 it
        // gives 08:00 tomorrow.
        var next = times.FirstOrDefault(x => x > currentTime);
        return next != default ? today.Add(next) : today.AddDays(1).Add(times.First());
    }

    private static bool TryParseTimerTime(string value, DateTime now, out TimeSpan time)
    {
        time = default;
        var text = value.Trim();
        if (!TimeSpan.TryParseExact(text, @"h\:mm", System.Globalization.CultureInfo.InvariantCulture, out time) &&
            !TimeSpan.TryParseExact(text, @"hh\:mm", System.Globalization.CultureInfo.InvariantCulture, out time))
            return false;
        if (time < TimeSpan.Zero || time >= TimeSpan.FromDays(1)) return false;
        return true;
    }

    private void SelectFilter(SendFilter filter)
    {
        // While set, the SelectedIndexChanged handler skips saving. The early return below still
        // passes through finally. An unknown filter leaves the current selection unchanged.
        _suppressFilterSave = true;
        try
        {
            for (var index = 0; index < filterComboBox.Items.Count; index++)
            {
                if (filterComboBox.Items[index] is FilterItem item && item.Value == filter)
                {
                    filterComboBox.SelectedIndex = index;
                    return;
                }
            }
        }
        finally
        {
            _suppressFilterSave = false;
        }
    }

    private async void filterComboBox_SelectedIndexChanged(object? sender, EventArgs e)
    {
        // Only changes made by the user after startup are saved.
        if (!_filterPersistenceReady || _suppressFilterSave || filterComboBox.SelectedItem is not FilterItem filterItem)
            return;

        try
        {
            var store = new ZenbetixStateStore();
            await store.InitializeAsync();
            await store.SaveManualSendFilterAsync(filterItem.Value);
        }
        catch (Exception ex)
        {
            AppendLog("خطا در ذخیره فیلتر: " + ex.Message, LogSeverity.Error);
        }
    }

    private async Task UpdateMonthlySuccessPercentageAsync()
    {
        try
        {
            var calendar = new System.Globalization.PersianCalendar();
            var now = DateTime.Now;
            var year = calendar.GetYear(now);
            var month = calendar.GetMonth(now);
            var first = calendar.ToDateTime(year, month, 1, 0, 0, 0, 0);
            // Month 12 rolls over to month 1 of the next Persian year.
            var nextMonth = month == 12 ? calendar.ToDateTime(year + 1, 1, 1, 0, 0, 0, 0) : calendar.ToDateTime(year, month + 1, 1, 0, 0, 0, 0);
            var store = new ZenbetixStateStore();
            await store.InitializeAsync();
            var successfulDays = await store.GetSuccessfulSendDaysInMonthAsync(first, nextMonth);
            // Share of days in the current Persian month with a successful send. For example, 15
            // days out of a 30-day month shows 50.0%.
            var percent = calendar.GetDaysInMonth(year, month) == 0 ? 0 : successfulDays * 100.0 / calendar.GetDaysInMonth(year, month);
            RunOnUiThread(() => monthlySendPercent.Text = $"{percent:F1}%");
        }
        catch
        {
            RunOnUiThread(() => monthlySendPercent.Text = "خطا");
        }
    }

    private void ApplyRunAtStartup(bool enabled)
    {
        try
        {
            using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            if (key is null) return;
            // The path is quoted so a path with spaces still starts. Passing false to DeleteValue
            // makes removing a missing value a no-op.
            if (enabled) key.SetValue("Zenbetix", "\"" + System.Windows.Forms.Application.ExecutablePath + "\"");
            else key.DeleteValue("Zenbetix", false);
        }
        catch (Exception ex)
        {
            AppendLog("خطا در تنظیم اجرای خودکار ویندوز: " + ex.Message, LogSeverity.Error);
        }
    }

    private void UpdateProgress(WorkflowProgress progress)
    {
        if (InvokeRequired)
        {
            Invoke(new Action(() => UpdateProgress(progress)));
            return;
        }

        // The maximum is at least 1 so a total of 0 still gives a valid bar. It is set before
        // Value, and Value is clamped, because a Value above Maximum throws.
        processProgressBar.Maximum = Math.Max(1, progress.Total);
        processProgressBar.Value = Math.Min(processProgressBar.Maximum, progress.Processed);
        totalValueLabel.Text = progress.Total.ToString();
        processedValueLabel.Text = progress.Processed.ToString();
        successValueLabel.Text = progress.Successful.ToString();
        failedValueLabel.Text = progress.Failed.ToString();
        AppendLog(progress.Message);
    }

    private void ResetProgress()
    {
        // Value is zeroed before Maximum drops to 1.
        processProgressBar.Value = 0;
        processProgressBar.Maximum = 1;
        totalValueLabel.Text = "0";
        processedValueLabel.Text = "0";
        successValueLabel.Text = "0";
        failedValueLabel.Text = "0";
    }

    private void SetRunningState(bool isRunning)
    {
        _isRunning = isRunning;
        startButton.Text = isRunning ? "لغو" : "شروع ارسال";
        settingsButton.Enabled = !isRunning;
        reportsButton.Enabled = !isRunning;
        fromDateInput.Enabled = !isRunning;
        toDateInput.Enabled = !isRunning;
        filterComboBox.Enabled = !isRunning;
    }

    private enum LogSeverity
    {
        Auto,
        Info,
        Success,
        Error
    }

    private void AppendLog(string message, LogSeverity severity = LogSeverity.Auto)
    {
        if (InvokeRequired)
        {
            Invoke(new Action(() => AppendLog(message, severity)));
            return;
        }

        // Auto severity is inferred from the message text.
        var detected = severity == LogSeverity.Auto ? DetectLogSeverity(message) : severity;
        var defaultColor = logTextBox.SelectionColor;
        // Moving the caret to the end with an empty selection makes the colour apply only to the
        // appended line. The previous colour is restored afterwards.
        logTextBox.SelectionStart = logTextBox.TextLength;
        logTextBox.SelectionLength = 0;
        logTextBox.SelectionColor = detected switch
        {
            LogSeverity.Success => Color.DarkGreen,
            LogSeverity.Error => Color.DarkRed,
            _ => logTextBox.ForeColor
        };
        var now = DateTime.Now;
        logTextBox.AppendText($"[{PersianDate.FromDateTime(now)} {now:HH:mm:ss}] {message}{Environment.NewLine}");
        logTextBox.SelectionColor = defaultColor;
        logTextBox.ScrollToCaret();
    }

    private static LogSeverity DetectLogSeverity(string message)
    {
        // Error words are checked first, so a message containing both error and success words is
        // shown as an error.
        if (message.Contains("ناموفق بود", StringComparison.OrdinalIgnoreCase) ||
            message.Contains("خطا", StringComparison.OrdinalIgnoreCase) ||
            message.Contains("لغو شد", StringComparison.OrdinalIgnoreCase) ||
            message.Contains("Exception", StringComparison.OrdinalIgnoreCase) ||
            message.Contains("Error", StringComparison.OrdinalIgnoreCase))
            return LogSeverity.Error;
        if (message.Contains("ارسال شد", StringComparison.OrdinalIgnoreCase) ||
            message.Contains("با موفقیت", StringComparison.OrdinalIgnoreCase) ||
            message.Contains("ذخیره شد", StringComparison.OrdinalIgnoreCase))
            return LogSeverity.Success;
        return LogSeverity.Info;
    }

    private sealed record FilterItem(string Text, SendFilter Value)
    {
        /// <summary>
        /// The combo box displays items through ToString.
        /// </summary>
        public override string ToString() => Text;
    }

    private async void startButton_Click(object? sender, EventArgs e)
    {
        // While a run is active, the same button cancels it.
        if (_isRunning)
        {
            _cancellationTokenSource?.Cancel();
            return;
        }
        await StartAsync();
    }

    private async void settingsButton_Click(object? sender, EventArgs e)
    {
        await OpenSettingsAsync();
    }

    private void reportsButton_Click(object? sender, EventArgs e)
    {
        new ReportsForm().Show(this);
    }

    private async void timerSettingsLinkLabel_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        var store = new ZenbetixStateStore();
        await store.InitializeAsync();
        using var dialog = new TimerSettingsForm(await store.LoadTimerSettingsAsync());
        if (dialog.ShowDialog(this) != DialogResult.OK) return;
        await store.SaveTimerSettingsAsync(dialog.Settings);
        _timerEnabledForClosePrompt = dialog.Settings.Enabled;
        if (dialog.Settings.Enabled) StartSendTimer(); else StopSendTimer();
        await UpdateTimerStatusAsync();
        AppendLog("تنظیمات تایمر ذخیره شد.", LogSeverity.Success);
    }

    private void timerReportsLinkLabel_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        new TimerReportsForm().Show(this);
    }

    private void percentMoreInfo_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        using var dialog = new MonthlyPercentInfoForm();
        dialog.ShowDialog(this);
    }

    private void onlineSupport_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
        {
            FileName = "https://elvevik.com",
            UseShellExecute = true
        });
    }

    private async void btnUpdate_Click(object? sender, EventArgs e)
    {
        // Set while the update service runs, so if it closes the form for an update, FormClosing
        // skips the exit prompt.
        _closingForUpdate = true;
        try { await _updateService.CheckForUpdatesAsync(this, message => AppendLog(message)); }
        finally { _closingForUpdate = false; }
    }

    private async void updateCheckTimer_Tick(object? sender, EventArgs e)
    {
        await _updateService.CheckForUpdatesSilentlyAsync();
    }

    private async void messageCheckTimer_Tick(object? sender, EventArgs e)
    {
        await RefreshOnlineMessageAsync();
    }

    private async Task RefreshOnlineMessageAsync()
    {
        // Prevents overlapping fetches when a timer tick arrives during a slow request.
        if (_isCheckingOnlineMessage) return;
        try
        {
            _isCheckingOnlineMessage = true;
            var message = await _onlineMessageService.GetMessageAsync();
            RunOnUiThread(() => SetWarningMessage(message));
        }
        catch
        {
            // Any failure hides the banner rather than showing stale text.
            RunOnUiThread(() => SetWarningMessage(null));
        }
        finally
        {
            _isCheckingOnlineMessage = false;
        }
    }

    private void SetWarningMessage(string? message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            warningMarqueeTimer.Stop();
            warningPanel.Visible = false;
            warningMessageLabel.Text = "";
            Height = 518;
            return;
        }

        // Line breaks and whitespace runs are collapsed so the banner is a single scrolling line.
        var normalized = string.Join(" ", message!.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        // Position resets only when the text changes, so the minute-by-minute refresh does not
        // restart the scroll.
        if (!string.Equals(warningMessageLabel.Text, normalized, StringComparison.Ordinal))
        {
            warningMessageLabel.Text = normalized;
            warningMessageLabel.Left = -warningMessageLabel.Width;
            warningMessageLabel.Top = Math.Max(0, (warningPanel.ClientSize.Height - warningMessageLabel.Height) / 2);
        }
        warningPanel.Visible = true;
        // 555 leaves room for the banner; 518 is the height without it.
        Height = 555;
        warningMarqueeTimer.Start();
    }

    private void warningMarqueeTimer_Tick(object? sender, EventArgs e)
    {
        if (!warningPanel.Visible || warningMessageLabel.Text.Length == 0) return;
        // 2 px every 30 ms. Once past the right edge, the label wraps back to just off the left
        // edge.
        warningMessageLabel.Left += 2;
        if (warningMessageLabel.Left > warningPanel.ClientSize.Width)
            warningMessageLabel.Left = -warningMessageLabel.Width;
    }

    private void updateBlinkTimer_Tick(object? sender, EventArgs e)
    {
        _updateBlinkState = !_updateBlinkState;
        // BackColor has no visible effect unless visual-style colouring is turned off.
        btnUpdate.UseVisualStyleBackColor = false;
        btnUpdate.BackColor = _updateBlinkState ? Color.Gold : SystemColors.Control;
    }

    private void UpdateService_UpdateAvailableChanged(object? sender, bool available)
    {
        RunOnUiThread(() =>
        {
            if (available)
            {
                updateBlinkTimer.Start();
                AppendLog("بروزرسانی جدید موجود است.", LogSeverity.Auto);
            }
            else
            {
                updateBlinkTimer.Stop();
                btnUpdate.UseVisualStyleBackColor = true;
                btnUpdate.BackColor = SystemColors.Control;
            }
        });
    }

    private void MainForm_Resize(object? sender, EventArgs e)
    {
        // Minimising hides the window to the tray.
        if (WindowState == FormWindowState.Minimized)
        {
            Hide();
            notifyIcon.ShowBalloonTip(5000, "پس زمینه", "سامانه سپاس در پس زمینه فعال است.", ToolTipIcon.Info);
        }
    }

    private void MainForm_FormClosing(object? sender, FormClosingEventArgs e)
    {
        if (_closingForUpdate) return;

        // The flag tracks timer settings as last loaded, so the prompt can warn that automatic
        // sending stops.
        var message = _timerEnabledForClosePrompt
            ? "تایمر فعال است. آیا برنامه کامل بسته شود؟"
            : "آیا مایل به خروج از برنامه هستید؟";

        // Yes closes, No hides to the tray, and Cancel keeps the window. Cancel is the default
        // button.
        var result = MessageBox.Show(this, message, "Zenbetix", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3, MessageBoxOptions.RtlReading);
        if (result == DialogResult.No)
        {
            e.Cancel = true;
            Hide();
            notifyIcon.ShowBalloonTip(5000, "پس زمینه", "سامانه سپاس در پس زمینه فعال است.", ToolTipIcon.Info);
        }
        else if (result == DialogResult.Cancel)
        {
            e.Cancel = true;
        }
    }

    private void MainForm_Load(object? sender, EventArgs e)
    {
        notifyIcon.ShowBalloonTip(5000, "پس زمینه", "سامانه سپاس در پس زمینه فعال است.", ToolTipIcon.Info);
    }

    private void notifyIcon_MouseDoubleClick(object? sender, MouseEventArgs e)
    {
        RestoreWindowFromTray(e);
    }

    private void notifyIcon_MouseClick(object? sender, MouseEventArgs e)
    {
        RestoreWindowFromTray(e);
    }

    private void RestoreWindowFromTray(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            RestoreWindowFromExternalInstance();
        }
    }

    public void RestoreWindowFromExternalInstance()
    {
        if (IsDisposed) return;

        // May be called from another thread, so it is posted to the UI thread.
        if (InvokeRequired)
        {
            BeginInvoke(new Action(RestoreWindowFromExternalInstance));
            return;
        }

        Show();
        WindowState = FormWindowState.Normal;
        ShowInTaskbar = true;
        BringToFront();
        Activate();

        // Toggling TopMost brings the window above others without leaving it pinned.
        TopMost = true;
        TopMost = false;
    }
}
