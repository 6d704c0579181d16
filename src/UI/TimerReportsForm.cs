/*
 * Shows timer execution logs for a range of Persian dates in a read-only grid, with total,
 * successful and failed counts underneath. The constructor sets the range to the last 30 days.
 * LoadReportAsync runs when the form is first shown and on each refresh click. It reads both date
 * inputs, initializes the state store, fetches the logs and turns each one into a display row for
 * the grid. It then recomputes the counters. The refresh button stays disabled while a load is in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Zenbetix.Core;
using Zenbetix.Infrastructure;

namespace Zenbetix.UI;

internal sealed class TimerReportsForm : Form
{
    /// <summary>
    /// One store per form; InitializeAsync is awaited before every query, so the store is ready on
    /// first use.
    /// </summary>
    private readonly ZenbetixStateStore _stateStore = new();
    private Label fromDateLabel = null!;
    private Label toDateLabel = null!;
    private PersianDateInput fromDateInput = null!;
    private PersianDateInput toDateInput = null!;
    private Button refreshButton = null!;
    private GroupBox resultsGroupBox = null!;
    private DataGridView timerReportsGridView = null!;
    private Label totalLabel = null!;
    private Label totalValueLabel = null!;
    private Label successLabel = null!;
    private Label successValueLabel = null!;
    private Label failedLabel = null!;
    private Label failedValueLabel = null!;
    private DataGridViewTextBoxColumn startTimeColumn = null!;
    private DataGridViewTextBoxColumn endTimeColumn = null!;
    private DataGridViewTextBoxColumn durationColumn = null!;
    private DataGridViewTextBoxColumn totalRecordsColumn = null!;
    private DataGridViewTextBoxColumn successfulRecordsColumn = null!;
    private DataGridViewTextBoxColumn failedRecordsColumn = null!;
    private DataGridViewTextBoxColumn successRateColumn = null!;
    private DataGridViewTextBoxColumn statusColumn = null!;
    private DataGridViewTextBoxColumn errorMessageColumn = null!;
    private System.ComponentModel.IContainer components = null!;

    public TimerReportsForm()
    {
        InitializeComponent();

        var today = PersianDate.Today;
        toDateInput.Value = today;
        fromDateInput.Value = today.AddDays(-30);
    }

    /// <summary>
    /// Loading starts after the form is visible, so the window appears before the query completes.
    /// </summary>
    protected override async void OnShown(EventArgs e)
    {
        base.OnShown(e);
        await LoadReportAsync();
    }

    private async Task LoadReportAsync()
    {
        // If either date input cannot produce a value, a warning is shown and the grid and
        // counters keep their previous contents.
        if (!fromDateInput.TryGetValue(out var from) ||
            !toDateInput.TryGetValue(out var to))
        {
            MessageBox.Show(this, "بازه تاریخ شمسی معتبر نیست.", "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            return;
        }

        // The finally block re-enables the button even when the store throws, so refresh stays
        // usable after a failed load.
        refreshButton.Enabled = false;
        try
        {
            await _stateStore.InitializeAsync();
            // One day past the end date is passed as the upper bound, so logs from later on the
            // end date can fall inside the range.
            var rows = await _stateStore.GetTimerExecutionLogsAsync(from.ToDateTime(), to.ToDateTime().AddDays(1));
            // A log with no EndTime counts as still running: it shows the running text and an
            // empty duration. Zero TotalRecords gives "0%" instead of dividing by zero, and 45
            // successful of 60 gives "75.0%".
            var gridRows = rows.Select(x => new TimerReportRow
            {
                StartTime = FormatPersianDateTime(x.StartTime),
                EndTime = x.EndTime is null ? "در حال اجرا" : FormatPersianDateTime(x.EndTime.Value),
                Duration = x.EndTime is null ? "" : (x.EndTime.Value - x.StartTime).ToString(@"hh\:mm\:ss"),
                TotalRecords = x.TotalRecords,
                SuccessfulRecords = x.SuccessfulRecords,
                FailedRecords = x.FailedRecords,
                SuccessRate = x.TotalRecords == 0 ? "0%" : $"{x.SuccessfulRecords / (double)x.TotalRecords * 100d:F1}%",
                Status = TranslateStatus(x.Status),
                ErrorMessage = x.ErrorMessage
            }).ToList();

            // Only the columns created in InitializeComponent are shown. They bind to
            // TimerReportRow properties through their DataPropertyName strings.
            timerReportsGridView.AutoGenerateColumns = false;
            timerReportsGridView.DataSource = gridRows;
            totalValueLabel.Text = gridRows.Count.ToString();
            // Failed counts every row that is not a success, including Running and NoData rows, so
            // success plus failed always equals the total.
            successValueLabel.Text = rows.Count(IsSuccessfulExecution).ToString();
            failedValueLabel.Text = rows.Count(x => !IsSuccessfulExecution(x)).ToString();
        }
        finally
        {
            refreshButton.Enabled = true;
        }
    }

    private static string FormatPersianDateTime(DateTime value)
    {
        var date = PersianDate.FromDateTime(value);
        return $"{date} {value:HH:mm:ss}";
    }

    private static bool IsSuccessfulExecution(TimerExecutionLog row)
    {
        // A run with status Completed but any failed records counts as failed.
        return row.Status == "Completed" && row.FailedRecords == 0;
    }

    private static string TranslateStatus(string status)
    {
        // Statuses not listed here are shown unchanged.
        return status switch
        {
            "Completed" => "موفق",
            "CompletedWithErrors" => "تکمیل با خطا",
            "NoData" => "بدون داده",
            "Failed" => "ناموفق",
            "Running" => "در حال اجرا",
            _ => status
        };
    }

    private async void refreshButton_Click(object? sender, EventArgs e)
    {
        await LoadReportAsync();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        fromDateLabel = new Label();
        fromDateInput = new PersianDateInput();
        toDateLabel = new Label();
        toDateInput = new PersianDateInput();
        refreshButton = new Button();
        resultsGroupBox = new GroupBox();
        totalLabel = new Label();
        totalValueLabel = new Label();
        successLabel = new Label();
        successValueLabel = new Label();
        failedLabel = new Label();
        failedValueLabel = new Label();
        timerReportsGridView = new DataGridView();
        startTimeColumn = new DataGridViewTextBoxColumn();
        endTimeColumn = new DataGridViewTextBoxColumn();
        durationColumn = new DataGridViewTextBoxColumn();
        totalRecordsColumn = new DataGridViewTextBoxColumn();
        successfulRecordsColumn = new DataGridViewTextBoxColumn();
        failedRecordsColumn = new DataGridViewTextBoxColumn();
        successRateColumn = new DataGridViewTextBoxColumn();
        statusColumn = new DataGridViewTextBoxColumn();
        errorMessageColumn = new DataGridViewTextBoxColumn();
        resultsGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)timerReportsGridView).BeginInit();
        SuspendLayout();
        // 
        // fromDateLabel
        // 
        fromDateLabel.AutoSize = true;
        fromDateLabel.Location = new Point(22, 13);
        fromDateLabel.Name = "fromDateLabel";
        fromDateLabel.Size = new Size(40, 14);
        fromDateLabel.TabIndex = 0;
        fromDateLabel.Text = "از تاریخ";
        // 
        // fromDateInput
        // 
        fromDateInput.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        fromDateInput.Location = new Point(65, 9);
        fromDateInput.Margin = new Padding(0);
        fromDateInput.MaximumSize = new Size(145, 23);
        fromDateInput.MinimumSize = new Size(145, 23);
        fromDateInput.Name = "fromDateInput";
        fromDateInput.RightToLeft = RightToLeft.Yes;
        fromDateInput.Size = new Size(145, 23);
        fromDateInput.TabIndex = 1;
        // 
        // toDateLabel
        // 
        toDateLabel.AutoSize = true;
        toDateLabel.Location = new Point(222, 13);
        toDateLabel.Name = "toDateLabel";
        toDateLabel.Size = new Size(40, 14);
        toDateLabel.TabIndex = 2;
        toDateLabel.Text = "تا تاریخ";
        // 
        // toDateInput
        // 
        toDateInput.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        toDateInput.Location = new Point(265, 9);
        toDateInput.Margin = new Padding(0);
        toDateInput.MaximumSize = new Size(145, 23);
        toDateInput.MinimumSize = new Size(145, 23);
        toDateInput.Name = "toDateInput";
        toDateInput.RightToLeft = RightToLeft.Yes;
        toDateInput.Size = new Size(145, 23);
        toDateInput.TabIndex = 3;
        // 
        // refreshButton
        // 
        refreshButton.Location = new Point(413, 7);
        refreshButton.Name = "refreshButton";
        refreshButton.Size = new Size(104, 26);
        refreshButton.TabIndex = 4;
        refreshButton.Text = "بارگذاری داده‌ها";
        refreshButton.UseVisualStyleBackColor = true;
        refreshButton.Click += refreshButton_Click;
        // 
        // resultsGroupBox
        // 
        resultsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        resultsGroupBox.Controls.Add(totalLabel);
        resultsGroupBox.Controls.Add(totalValueLabel);
        resultsGroupBox.Controls.Add(successLabel);
        resultsGroupBox.Controls.Add(successValueLabel);
        resultsGroupBox.Controls.Add(failedLabel);
        resultsGroupBox.Controls.Add(failedValueLabel);
        resultsGroupBox.Controls.Add(timerReportsGridView);
        resultsGroupBox.Location = new Point(12, 39);
        resultsGroupBox.Name = "resultsGroupBox";
        resultsGroupBox.Padding = new Padding(10, 7, 10, 7);
        resultsGroupBox.Size = new Size(960, 651);
        resultsGroupBox.TabIndex = 5;
        resultsGroupBox.TabStop = false;
        resultsGroupBox.Text = "گزارش اجرای تایمر";
        // 
        // totalLabel
        // 
        totalLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        totalLabel.AutoSize = true;
        totalLabel.Location = new Point(896, 630);
        totalLabel.Name = "totalLabel";
        totalLabel.Size = new Size(51, 14);
        totalLabel.TabIndex = 1;
        totalLabel.Text = "تعداد کل";
        // 
        // totalValueLabel
        // 
        totalValueLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        totalValueLabel.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
        totalValueLabel.Location = new Point(808, 628);
        totalValueLabel.Name = "totalValueLabel";
        totalValueLabel.Size = new Size(82, 19);
        totalValueLabel.TabIndex = 2;
        totalValueLabel.Text = "0";
        // 
        // successLabel
        // 
        successLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        successLabel.AutoSize = true;
        successLabel.ForeColor = Color.DarkGreen;
        successLabel.Location = new Point(768, 630);
        successLabel.Name = "successLabel";
        successLabel.Size = new Size(34, 14);
        successLabel.TabIndex = 3;
        successLabel.Text = "موفق";
        // 
        // successValueLabel
        // 
        successValueLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        successValueLabel.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
        successValueLabel.ForeColor = Color.DarkGreen;
        successValueLabel.Location = new Point(680, 628);
        successValueLabel.Name = "successValueLabel";
        successValueLabel.Size = new Size(82, 19);
        successValueLabel.TabIndex = 4;
        successValueLabel.Text = "0";
        // 
        // failedLabel
        // 
        failedLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        failedLabel.AutoSize = true;
        failedLabel.ForeColor = Color.DarkRed;
        failedLabel.Location = new Point(633, 630);
        failedLabel.Name = "failedLabel";
        failedLabel.Size = new Size(41, 14);
        failedLabel.TabIndex = 5;
        failedLabel.Text = "ناموفق";
        // 
        // failedValueLabel
        // 
        failedValueLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        failedValueLabel.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
        failedValueLabel.ForeColor = Color.DarkRed;
        failedValueLabel.Location = new Point(545, 628);
        failedValueLabel.Name = "failedValueLabel";
        failedValueLabel.Size = new Size(82, 19);
        failedValueLabel.TabIndex = 6;
        failedValueLabel.Text = "0";
        // 
        // timerReportsGridView
        // 
        timerReportsGridView.AllowUserToAddRows = false;
        timerReportsGridView.AllowUserToDeleteRows = false;
        dataGridViewCellStyle1.BackColor = Color.FromArgb(245, 248, 250);
        timerReportsGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        timerReportsGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        timerReportsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
        timerReportsGridView.BorderStyle = BorderStyle.None;
        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = SystemColors.ControlDark;
        dataGridViewCellStyle2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
        timerReportsGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        timerReportsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        timerReportsGridView.Columns.AddRange(new DataGridViewColumn[] { startTimeColumn, endTimeColumn, durationColumn, totalRecordsColumn, successfulRecordsColumn, failedRecordsColumn, successRateColumn, statusColumn, errorMessageColumn });
        timerReportsGridView.Location = new Point(13, 25);
        timerReportsGridView.Name = "timerReportsGridView";
        timerReportsGridView.ReadOnly = true;
        timerReportsGridView.RowHeadersVisible = false;
        timerReportsGridView.RowHeadersWidth = 51;
        dataGridViewCellStyle3.BackColor = Color.White;
        timerReportsGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
        timerReportsGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        timerReportsGridView.Size = new Size(934, 600);
        timerReportsGridView.TabIndex = 0;
        // 
        // startTimeColumn
        // 
        startTimeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        startTimeColumn.DataPropertyName = "StartTime";
        startTimeColumn.HeaderText = "زمان شروع";
        startTimeColumn.Name = "startTimeColumn";
        startTimeColumn.ReadOnly = true;
        startTimeColumn.Width = 150;
        // 
        // endTimeColumn
        // 
        endTimeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        endTimeColumn.DataPropertyName = "EndTime";
        endTimeColumn.HeaderText = "زمان پایان";
        endTimeColumn.Name = "endTimeColumn";
        endTimeColumn.ReadOnly = true;
        endTimeColumn.Width = 150;
        // 
        // durationColumn
        // 
        durationColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        durationColumn.DataPropertyName = "Duration";
        durationColumn.HeaderText = "مدت اجرا";
        durationColumn.Name = "durationColumn";
        durationColumn.ReadOnly = true;
        durationColumn.Width = 90;
        // 
        // totalRecordsColumn
        // 
        totalRecordsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        totalRecordsColumn.DataPropertyName = "TotalRecords";
        totalRecordsColumn.HeaderText = "تعداد کل";
        totalRecordsColumn.Name = "totalRecordsColumn";
        totalRecordsColumn.ReadOnly = true;
        totalRecordsColumn.Width = 80;
        // 
        // successfulRecordsColumn
        // 
        successfulRecordsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        successfulRecordsColumn.DataPropertyName = "SuccessfulRecords";
        successfulRecordsColumn.HeaderText = "موفق";
        successfulRecordsColumn.Name = "successfulRecordsColumn";
        successfulRecordsColumn.ReadOnly = true;
        successfulRecordsColumn.Width = 80;
        // 
        // failedRecordsColumn
        // 
        failedRecordsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        failedRecordsColumn.DataPropertyName = "FailedRecords";
        failedRecordsColumn.HeaderText = "ناموفق";
        failedRecordsColumn.Name = "failedRecordsColumn";
        failedRecordsColumn.ReadOnly = true;
        failedRecordsColumn.Width = 80;
        // 
        // successRateColumn
        // 
        successRateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        successRateColumn.DataPropertyName = "SuccessRate";
        successRateColumn.HeaderText = "درصد موفقیت";
        successRateColumn.Name = "successRateColumn";
        successRateColumn.ReadOnly = true;
        // 
        // statusColumn
        // 
        statusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        statusColumn.DataPropertyName = "Status";
        statusColumn.HeaderText = "وضعیت";
        statusColumn.Name = "statusColumn";
        statusColumn.ReadOnly = true;
        statusColumn.Width = 130;
        // 
        // errorMessageColumn
        // 
        errorMessageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        errorMessageColumn.DataPropertyName = "ErrorMessage";
        errorMessageColumn.HeaderText = "پیام خطا";
        errorMessageColumn.Name = "errorMessageColumn";
        errorMessageColumn.ReadOnly = true;
        errorMessageColumn.Width = 300;
        // 
        // TimerReportsForm
        // 
        AutoScaleDimensions = new SizeF(7F, 14F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(984, 702);
        Controls.Add(refreshButton);
        Controls.Add(resultsGroupBox);
        Controls.Add(toDateInput);
        Controls.Add(toDateLabel);
        Controls.Add(fromDateLabel);
        Controls.Add(fromDateInput);
        Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        MinimizeBox = false;
        MinimumSize = new Size(1000, 741);
        Name = "TimerReportsForm";
        RightToLeft = RightToLeft.Yes;
        RightToLeftLayout = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "گزارش اجرای تایمر";
        resultsGroupBox.ResumeLayout(false);
        resultsGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)timerReportsGridView).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// The property names must match the columns' DataPropertyName strings, or binding leaves those
    /// cells empty.
    /// </summary>
    private sealed class TimerReportRow
    {
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public string Duration { get; set; } = "";
        public int TotalRecords { get; set; }
        public int SuccessfulRecords { get; set; }
        public int FailedRecords { get; set; }
        public string SuccessRate { get; set; } = "";
        public string Status { get; set; } = "";
        public string ErrorMessage { get; set; } = "";
    }
}
