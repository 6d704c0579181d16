namespace Zenbetix;

partial class MainForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.toDateLabel = new System.Windows.Forms.Label();
        this.filterLabel = new System.Windows.Forms.Label();
        this.filterComboBox = new System.Windows.Forms.ComboBox();
        this.startButton = new System.Windows.Forms.Button();
        this.settingsButton = new System.Windows.Forms.Button();
        this.reportsButton = new System.Windows.Forms.Button();
        this.sendStatusGroupBox = new System.Windows.Forms.GroupBox();
        this.processProgressBar = new System.Windows.Forms.ProgressBar();
        this.successLabel = new System.Windows.Forms.Label();
        this.successValueLabel = new System.Windows.Forms.Label();
        this.processedLabel = new System.Windows.Forms.Label();
        this.failedLabel = new System.Windows.Forms.Label();
        this.processedValueLabel = new System.Windows.Forms.Label();
        this.failedValueLabel = new System.Windows.Forms.Label();
        this.totalLabel = new System.Windows.Forms.Label();
        this.totalValueLabel = new System.Windows.Forms.Label();
        this.logTextBox = new System.Windows.Forms.RichTextBox();
        this.sendGroupBox = new System.Windows.Forms.GroupBox();
        this.fromDateLabel = new System.Windows.Forms.Label();
        this.autoSendGroupBox = new System.Windows.Forms.GroupBox();
        this.timerReportsLinkLabel = new System.Windows.Forms.LinkLabel();
        this.timerSettingsLinkLabel = new System.Windows.Forms.LinkLabel();
        this.timerStatusLine2Label = new System.Windows.Forms.Label();
        this.timerStatusLine1Label = new System.Windows.Forms.Label();
        this.btnUpdate = new System.Windows.Forms.Button();
        this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
        this.sendTimer = new System.Windows.Forms.Timer(this.components);
        this.timerStatusTimer = new System.Windows.Forms.Timer(this.components);
        this.updateCheckTimer = new System.Windows.Forms.Timer(this.components);
        this.updateBlinkTimer = new System.Windows.Forms.Timer(this.components);
        this.messageCheckTimer = new System.Windows.Forms.Timer(this.components);
        this.warningMarqueeTimer = new System.Windows.Forms.Timer(this.components);
        this.monthlyPercentGroupBox = new System.Windows.Forms.GroupBox();
        this.percentMoreInfo = new System.Windows.Forms.LinkLabel();
        this.monthlySendPercent = new System.Windows.Forms.Label();
        this.versionLabel = new System.Windows.Forms.Label();
        this.companyNameLabel = new System.Windows.Forms.Label();
        this.warningPanel = new System.Windows.Forms.Panel();
        this.warningMessageLabel = new System.Windows.Forms.Label();
        this.footerSeparatorLabel = new System.Windows.Forms.Label();
        this.onlineSupport = new System.Windows.Forms.LinkLabel();
        this.fromDateInput = new Zenbetix.UI.PersianDateInput();
        this.toDateInput = new Zenbetix.UI.PersianDateInput();
        this.sendStatusGroupBox.SuspendLayout();
        this.sendGroupBox.SuspendLayout();
        this.autoSendGroupBox.SuspendLayout();
        this.monthlyPercentGroupBox.SuspendLayout();
        this.warningPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // toDateLabel
        // 
        this.toDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.toDateLabel.AutoSize = true;
        this.toDateLabel.Location = new System.Drawing.Point(316, 54);
        this.toDateLabel.Name = "toDateLabel";
        this.toDateLabel.Size = new System.Drawing.Size(40, 14);
        this.toDateLabel.TabIndex = 2;
        this.toDateLabel.Text = "تا تاریخ";
        // 
        // filterLabel
        // 
        this.filterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.filterLabel.AutoSize = true;
        this.filterLabel.Location = new System.Drawing.Point(127, 26);
        this.filterLabel.Name = "filterLabel";
        this.filterLabel.Size = new System.Drawing.Size(29, 14);
        this.filterLabel.TabIndex = 4;
        this.filterLabel.Text = "فیلتر";
        // 
        // filterComboBox
        // 
        this.filterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.filterComboBox.FormattingEnabled = true;
        this.filterComboBox.Location = new System.Drawing.Point(9, 22);
        this.filterComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.filterComboBox.Name = "filterComboBox";
        this.filterComboBox.Size = new System.Drawing.Size(112, 22);
        this.filterComboBox.TabIndex = 5;
        this.filterComboBox.SelectedIndexChanged += new System.EventHandler(this.filterComboBox_SelectedIndexChanged);
        // 
        // startButton
        // 
        this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.startButton.Location = new System.Drawing.Point(9, 48);
        this.startButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.startButton.Name = "startButton";
        this.startButton.Size = new System.Drawing.Size(147, 28);
        this.startButton.TabIndex = 6;
        this.startButton.Text = "شروع ارسال";
        this.startButton.UseVisualStyleBackColor = true;
        this.startButton.Click += new System.EventHandler(this.startButton_Click);
        // 
        // settingsButton
        // 
        this.settingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.settingsButton.Location = new System.Drawing.Point(12, 453);
        this.settingsButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.settingsButton.Name = "settingsButton";
        this.settingsButton.Size = new System.Drawing.Size(72, 28);
        this.settingsButton.TabIndex = 6;
        this.settingsButton.Text = "تنظیمات";
        this.settingsButton.UseVisualStyleBackColor = true;
        this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
        // 
        // reportsButton
        // 
        this.reportsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.reportsButton.Location = new System.Drawing.Point(90, 453);
        this.reportsButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.reportsButton.Name = "reportsButton";
        this.reportsButton.Size = new System.Drawing.Size(74, 28);
        this.reportsButton.TabIndex = 7;
        this.reportsButton.Text = "گزارشات";
        this.reportsButton.UseVisualStyleBackColor = true;
        this.reportsButton.Click += new System.EventHandler(this.reportsButton_Click);
        // 
        // sendStatusGroupBox
        // 
        this.sendStatusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.sendStatusGroupBox.Controls.Add(this.processProgressBar);
        this.sendStatusGroupBox.Controls.Add(this.successLabel);
        this.sendStatusGroupBox.Controls.Add(this.successValueLabel);
        this.sendStatusGroupBox.Controls.Add(this.processedLabel);
        this.sendStatusGroupBox.Controls.Add(this.failedLabel);
        this.sendStatusGroupBox.Controls.Add(this.processedValueLabel);
        this.sendStatusGroupBox.Controls.Add(this.failedValueLabel);
        this.sendStatusGroupBox.Controls.Add(this.totalLabel);
        this.sendStatusGroupBox.Controls.Add(this.totalValueLabel);
        this.sendStatusGroupBox.Location = new System.Drawing.Point(12, 133);
        this.sendStatusGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.sendStatusGroupBox.Name = "sendStatusGroupBox";
        this.sendStatusGroupBox.Padding = new System.Windows.Forms.Padding(10, 7, 10, 7);
        this.sendStatusGroupBox.Size = new System.Drawing.Size(372, 113);
        this.sendStatusGroupBox.TabIndex = 3;
        this.sendStatusGroupBox.TabStop = false;
        this.sendStatusGroupBox.Text = "وضعیت ارسال";
        // 
        // processProgressBar
        // 
        this.processProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.processProgressBar.Location = new System.Drawing.Point(13, 76);
        this.processProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.processProgressBar.Maximum = 1;
        this.processProgressBar.Name = "processProgressBar";
        this.processProgressBar.Size = new System.Drawing.Size(346, 25);
        this.processProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        this.processProgressBar.TabIndex = 12;
        // 
        // successLabel
        // 
        this.successLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.successLabel.AutoSize = true;
        this.successLabel.ForeColor = System.Drawing.Color.DarkGreen;
        this.successLabel.Location = new System.Drawing.Point(137, 22);
        this.successLabel.Name = "successLabel";
        this.successLabel.Size = new System.Drawing.Size(34, 14);
        this.successLabel.TabIndex = 4;
        this.successLabel.Text = "موفق";
        // 
        // successValueLabel
        // 
        this.successValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.successValueLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
        this.successValueLabel.ForeColor = System.Drawing.Color.DarkGreen;
        this.successValueLabel.Location = new System.Drawing.Point(49, 20);
        this.successValueLabel.Name = "successValueLabel";
        this.successValueLabel.Size = new System.Drawing.Size(82, 19);
        this.successValueLabel.TabIndex = 5;
        this.successValueLabel.Text = "0";
        // 
        // processedLabel
        // 
        this.processedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.processedLabel.AutoSize = true;
        this.processedLabel.Location = new System.Drawing.Point(287, 48);
        this.processedLabel.Name = "processedLabel";
        this.processedLabel.Size = new System.Drawing.Size(72, 14);
        this.processedLabel.TabIndex = 2;
        this.processedLabel.Text = "پردازش شده";
        // 
        // failedLabel
        // 
        this.failedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.failedLabel.AutoSize = true;
        this.failedLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.failedLabel.Location = new System.Drawing.Point(137, 48);
        this.failedLabel.Name = "failedLabel";
        this.failedLabel.Size = new System.Drawing.Size(41, 14);
        this.failedLabel.TabIndex = 6;
        this.failedLabel.Text = "ناموفق";
        // 
        // processedValueLabel
        // 
        this.processedValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.processedValueLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
        this.processedValueLabel.Location = new System.Drawing.Point(199, 46);
        this.processedValueLabel.Name = "processedValueLabel";
        this.processedValueLabel.Size = new System.Drawing.Size(82, 19);
        this.processedValueLabel.TabIndex = 3;
        this.processedValueLabel.Text = "0";
        // 
        // failedValueLabel
        // 
        this.failedValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.failedValueLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
        this.failedValueLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.failedValueLabel.Location = new System.Drawing.Point(49, 46);
        this.failedValueLabel.Name = "failedValueLabel";
        this.failedValueLabel.Size = new System.Drawing.Size(82, 19);
        this.failedValueLabel.TabIndex = 7;
        this.failedValueLabel.Text = "0";
        // 
        // totalLabel
        // 
        this.totalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.totalLabel.AutoSize = true;
        this.totalLabel.Location = new System.Drawing.Point(287, 22);
        this.totalLabel.Name = "totalLabel";
        this.totalLabel.Size = new System.Drawing.Size(51, 14);
        this.totalLabel.TabIndex = 0;
        this.totalLabel.Text = "تعداد کل";
        // 
        // totalValueLabel
        // 
        this.totalValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.totalValueLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
        this.totalValueLabel.Location = new System.Drawing.Point(199, 20);
        this.totalValueLabel.Name = "totalValueLabel";
        this.totalValueLabel.Size = new System.Drawing.Size(82, 19);
        this.totalValueLabel.TabIndex = 1;
        this.totalValueLabel.Text = "0";
        // 
        // logTextBox
        // 
        this.logTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.logTextBox.BackColor = System.Drawing.SystemColors.Window;
        this.logTextBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.logTextBox.Location = new System.Drawing.Point(12, 250);
        this.logTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.logTextBox.Name = "logTextBox";
        this.logTextBox.ReadOnly = true;
        this.logTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
        this.logTextBox.Size = new System.Drawing.Size(534, 199);
        this.logTextBox.TabIndex = 5;
        this.logTextBox.Text = "";
        // 
        // sendGroupBox
        // 
        this.sendGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.sendGroupBox.Controls.Add(this.startButton);
        this.sendGroupBox.Controls.Add(this.filterLabel);
        this.sendGroupBox.Controls.Add(this.filterComboBox);
        this.sendGroupBox.Controls.Add(this.toDateLabel);
        this.sendGroupBox.Controls.Add(this.toDateInput);
        this.sendGroupBox.Controls.Add(this.fromDateInput);
        this.sendGroupBox.Controls.Add(this.fromDateLabel);
        this.sendGroupBox.Location = new System.Drawing.Point(12, 43);
        this.sendGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.sendGroupBox.Name = "sendGroupBox";
        this.sendGroupBox.Padding = new System.Windows.Forms.Padding(10, 7, 10, 7);
        this.sendGroupBox.Size = new System.Drawing.Size(372, 86);
        this.sendGroupBox.TabIndex = 1;
        this.sendGroupBox.TabStop = false;
        this.sendGroupBox.Text = "ارسال دستی";
        // 
        // fromDateLabel
        // 
        this.fromDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.fromDateLabel.AutoSize = true;
        this.fromDateLabel.Location = new System.Drawing.Point(316, 26);
        this.fromDateLabel.Name = "fromDateLabel";
        this.fromDateLabel.Size = new System.Drawing.Size(40, 14);
        this.fromDateLabel.TabIndex = 0;
        this.fromDateLabel.Text = "از تاریخ";
        // 
        // autoSendGroupBox
        // 
        this.autoSendGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.autoSendGroupBox.Controls.Add(this.timerReportsLinkLabel);
        this.autoSendGroupBox.Controls.Add(this.timerSettingsLinkLabel);
        this.autoSendGroupBox.Controls.Add(this.timerStatusLine2Label);
        this.autoSendGroupBox.Controls.Add(this.timerStatusLine1Label);
        this.autoSendGroupBox.Location = new System.Drawing.Point(390, 43);
        this.autoSendGroupBox.Name = "autoSendGroupBox";
        this.autoSendGroupBox.Size = new System.Drawing.Size(156, 86);
        this.autoSendGroupBox.TabIndex = 2;
        this.autoSendGroupBox.TabStop = false;
        this.autoSendGroupBox.Text = "ارسال خودکار";
        // 
        // timerReportsLinkLabel
        // 
        this.timerReportsLinkLabel.AutoSize = true;
        this.timerReportsLinkLabel.Location = new System.Drawing.Point(6, 66);
        this.timerReportsLinkLabel.Name = "timerReportsLinkLabel";
        this.timerReportsLinkLabel.Size = new System.Drawing.Size(66, 14);
        this.timerReportsLinkLabel.TabIndex = 3;
        this.timerReportsLinkLabel.TabStop = true;
        this.timerReportsLinkLabel.Text = "گزارش تایمر";
        this.timerReportsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.timerReportsLinkLabel_LinkClicked);
        // 
        // timerSettingsLinkLabel
        // 
        this.timerSettingsLinkLabel.AutoSize = true;
        this.timerSettingsLinkLabel.Location = new System.Drawing.Point(103, 66);
        this.timerSettingsLinkLabel.Name = "timerSettingsLinkLabel";
        this.timerSettingsLinkLabel.Size = new System.Drawing.Size(47, 14);
        this.timerSettingsLinkLabel.TabIndex = 2;
        this.timerSettingsLinkLabel.TabStop = true;
        this.timerSettingsLinkLabel.Text = "تنظیمات";
        this.timerSettingsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.timerSettingsLinkLabel_LinkClicked);
        // 
        // timerStatusLine2Label
        // 
        this.timerStatusLine2Label.Location = new System.Drawing.Point(6, 38);
        this.timerStatusLine2Label.Name = "timerStatusLine2Label";
        this.timerStatusLine2Label.Size = new System.Drawing.Size(144, 14);
        this.timerStatusLine2Label.TabIndex = 1;
        this.timerStatusLine2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // timerStatusLine1Label
        // 
        this.timerStatusLine1Label.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.timerStatusLine1Label.Location = new System.Drawing.Point(6, 18);
        this.timerStatusLine1Label.Name = "timerStatusLine1Label";
        this.timerStatusLine1Label.Size = new System.Drawing.Size(144, 15);
        this.timerStatusLine1Label.TabIndex = 0;
        this.timerStatusLine1Label.Text = "تایمر غیرفعال";
        this.timerStatusLine1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // btnUpdate
        // 
        this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnUpdate.Location = new System.Drawing.Point(461, 453);
        this.btnUpdate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.btnUpdate.Name = "btnUpdate";
        this.btnUpdate.Size = new System.Drawing.Size(85, 28);
        this.btnUpdate.TabIndex = 8;
        this.btnUpdate.Text = "بروزرسانی";
        this.btnUpdate.UseVisualStyleBackColor = true;
        this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
        // 
        // notifyIcon
        // 
        this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
        this.notifyIcon.Text = "Zenbetix";
        this.notifyIcon.Visible = true;
        this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
        this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
        // 
        // sendTimer
        // 
        this.sendTimer.Interval = 1000;
        this.sendTimer.Tick += new System.EventHandler(this.sendTimer_Tick);
        // 
        // timerStatusTimer
        // 
        this.timerStatusTimer.Interval = 1000;
        this.timerStatusTimer.Tick += new System.EventHandler(this.timerStatusTimer_Tick);
        // 
        // updateCheckTimer
        // 
        this.updateCheckTimer.Interval = 3600000;
        this.updateCheckTimer.Tick += new System.EventHandler(this.updateCheckTimer_Tick);
        // 
        // updateBlinkTimer
        // 
        this.updateBlinkTimer.Interval = 500;
        this.updateBlinkTimer.Tick += new System.EventHandler(this.updateBlinkTimer_Tick);
        // 
        // messageCheckTimer
        // 
        this.messageCheckTimer.Interval = 60000;
        this.messageCheckTimer.Tick += new System.EventHandler(this.messageCheckTimer_Tick);
        // 
        // warningMarqueeTimer
        // 
        this.warningMarqueeTimer.Interval = 30;
        this.warningMarqueeTimer.Tick += new System.EventHandler(this.warningMarqueeTimer_Tick);
        // 
        // monthlyPercentGroupBox
        // 
        this.monthlyPercentGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.monthlyPercentGroupBox.Controls.Add(this.percentMoreInfo);
        this.monthlyPercentGroupBox.Controls.Add(this.monthlySendPercent);
        this.monthlyPercentGroupBox.Location = new System.Drawing.Point(390, 133);
        this.monthlyPercentGroupBox.Name = "monthlyPercentGroupBox";
        this.monthlyPercentGroupBox.Size = new System.Drawing.Size(156, 113);
        this.monthlyPercentGroupBox.TabIndex = 4;
        this.monthlyPercentGroupBox.TabStop = false;
        this.monthlyPercentGroupBox.Text = "تخمین درصد ارسال ماهانه";
        // 
        // percentMoreInfo
        // 
        this.percentMoreInfo.AutoSize = true;
        this.percentMoreInfo.Location = new System.Drawing.Point(38, 87);
        this.percentMoreInfo.Name = "percentMoreInfo";
        this.percentMoreInfo.Size = new System.Drawing.Size(81, 14);
        this.percentMoreInfo.TabIndex = 1;
        this.percentMoreInfo.TabStop = true;
        this.percentMoreInfo.Text = "اطلاعات بیشتر";
        this.percentMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.percentMoreInfo_LinkClicked);
        // 
        // monthlySendPercent
        // 
        this.monthlySendPercent.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.monthlySendPercent.Location = new System.Drawing.Point(6, 20);
        this.monthlySendPercent.Name = "monthlySendPercent";
        this.monthlySendPercent.Size = new System.Drawing.Size(144, 67);
        this.monthlySendPercent.TabIndex = 0;
        this.monthlySendPercent.Text = "0%";
        this.monthlySendPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // versionLabel
        // 
        this.versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.versionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.versionLabel.Location = new System.Drawing.Point(445, 494);
        this.versionLabel.Name = "versionLabel";
        this.versionLabel.Size = new System.Drawing.Size(100, 14);
        this.versionLabel.TabIndex = 11;
        this.versionLabel.Text = "نگارش 2.0";
        this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // companyNameLabel
        // 
        this.companyNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.companyNameLabel.AutoSize = true;
        this.companyNameLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.companyNameLabel.Location = new System.Drawing.Point(12, 494);
        this.companyNameLabel.Name = "companyNameLabel";
        this.companyNameLabel.Size = new System.Drawing.Size(100, 14);
        this.companyNameLabel.TabIndex = 9;
        this.companyNameLabel.Text = "شرکت نمونه";
        // 
        // warningPanel
        // 
        this.warningPanel.BackColor = System.Drawing.Color.FromArgb(255, 248, 213);
        this.warningPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.warningPanel.Controls.Add(this.warningMessageLabel);
        this.warningPanel.Location = new System.Drawing.Point(12, 11);
        this.warningPanel.Name = "warningPanel";
        this.warningPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.warningPanel.Size = new System.Drawing.Size(534, 27);
        this.warningPanel.TabIndex = 0;
        this.warningPanel.Visible = false;
        // 
        // warningMessageLabel
        // 
        this.warningMessageLabel.AutoSize = true;
        this.warningMessageLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.warningMessageLabel.ForeColor = System.Drawing.Color.FromArgb(120, 75, 0);
        this.warningMessageLabel.Location = new System.Drawing.Point(0, 5);
        this.warningMessageLabel.Name = "warningMessageLabel";
        this.warningMessageLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.warningMessageLabel.Size = new System.Drawing.Size(0, 14);
        this.warningMessageLabel.TabIndex = 0;
        this.warningMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // footerSeparatorLabel
        // 
        this.footerSeparatorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.footerSeparatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.footerSeparatorLabel.Location = new System.Drawing.Point(12, 488);
        this.footerSeparatorLabel.Name = "footerSeparatorLabel";
        this.footerSeparatorLabel.Size = new System.Drawing.Size(534, 1);
        this.footerSeparatorLabel.TabIndex = 12;
        // 
        // onlineSupport
        // 
        this.onlineSupport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.onlineSupport.AutoSize = true;
        this.onlineSupport.Location = new System.Drawing.Point(240, 494);
        this.onlineSupport.Name = "onlineSupport";
        this.onlineSupport.Size = new System.Drawing.Size(77, 14);
        this.onlineSupport.TabIndex = 10;
        this.onlineSupport.TabStop = true;
        this.onlineSupport.Text = "elvevik.com";
        this.onlineSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onlineSupport_LinkClicked);
        // 
        // fromDateInput
        // 
        this.fromDateInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.fromDateInput.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.fromDateInput.Location = new System.Drawing.Point(168, 22);
        this.fromDateInput.Margin = new System.Windows.Forms.Padding(0);
        this.fromDateInput.MaximumSize = new System.Drawing.Size(145, 23);
        this.fromDateInput.MinimumSize = new System.Drawing.Size(145, 23);
        this.fromDateInput.Name = "fromDateInput";
        this.fromDateInput.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.fromDateInput.Size = new System.Drawing.Size(145, 23);
        this.fromDateInput.TabIndex = 1;
        // 
        // toDateInput
        // 
        this.toDateInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.toDateInput.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.toDateInput.Location = new System.Drawing.Point(168, 50);
        this.toDateInput.Margin = new System.Windows.Forms.Padding(0);
        this.toDateInput.MaximumSize = new System.Drawing.Size(145, 23);
        this.toDateInput.MinimumSize = new System.Drawing.Size(145, 23);
        this.toDateInput.Name = "toDateInput";
        this.toDateInput.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.toDateInput.Size = new System.Drawing.Size(145, 23);
        this.toDateInput.TabIndex = 3;
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(558, 516);
        this.Controls.Add(this.footerSeparatorLabel);
        this.Controls.Add(this.warningPanel);
        this.Controls.Add(this.versionLabel);
        this.Controls.Add(this.onlineSupport);
        this.Controls.Add(this.companyNameLabel);
        this.Controls.Add(this.monthlyPercentGroupBox);
        this.Controls.Add(this.autoSendGroupBox);
        this.Controls.Add(this.logTextBox);
        this.Controls.Add(this.sendStatusGroupBox);
        this.Controls.Add(this.sendGroupBox);
        this.Controls.Add(this.settingsButton);
        this.Controls.Add(this.btnUpdate);
        this.Controls.Add(this.reportsButton);
        this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.HelpButton = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.MaximizeBox = false;
        this.Name = "MainForm";
        this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.RightToLeftLayout = true;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "سامانه پرونده الکترونیک سلامت - سپاس";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Resize += new System.EventHandler(this.MainForm_Resize);
        this.sendStatusGroupBox.ResumeLayout(false);
        this.sendStatusGroupBox.PerformLayout();
        this.sendGroupBox.ResumeLayout(false);
        this.sendGroupBox.PerformLayout();
        this.autoSendGroupBox.ResumeLayout(false);
        this.autoSendGroupBox.PerformLayout();
        this.monthlyPercentGroupBox.ResumeLayout(false);
        this.monthlyPercentGroupBox.PerformLayout();
        this.warningPanel.ResumeLayout(false);
        this.warningPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.GroupBox sendGroupBox;
    private System.Windows.Forms.Label fromDateLabel;
    private System.Windows.Forms.Label toDateLabel;
    private System.Windows.Forms.Label filterLabel;
    private Zenbetix.UI.PersianDateInput fromDateInput;
    private Zenbetix.UI.PersianDateInput toDateInput;
    private System.Windows.Forms.ComboBox filterComboBox;
    private System.Windows.Forms.Button startButton;
    private System.Windows.Forms.Button settingsButton;
    private System.Windows.Forms.Button reportsButton;
    private System.Windows.Forms.GroupBox sendStatusGroupBox;
    private System.Windows.Forms.Label totalLabel;
    private System.Windows.Forms.Label processedLabel;
    private System.Windows.Forms.Label successLabel;
    private System.Windows.Forms.Label failedLabel;
    private System.Windows.Forms.Label totalValueLabel;
    private System.Windows.Forms.Label processedValueLabel;
    private System.Windows.Forms.Label successValueLabel;
    private System.Windows.Forms.Label failedValueLabel;
    private System.Windows.Forms.ProgressBar processProgressBar;
    private System.Windows.Forms.RichTextBox logTextBox;
    private System.Windows.Forms.GroupBox autoSendGroupBox;
    private System.Windows.Forms.Label timerStatusLine1Label;
    private System.Windows.Forms.Label timerStatusLine2Label;
    private System.Windows.Forms.LinkLabel timerSettingsLinkLabel;
    private System.Windows.Forms.LinkLabel timerReportsLinkLabel;
    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.Timer sendTimer;
    private System.Windows.Forms.Timer timerStatusTimer;
    private System.Windows.Forms.Timer updateCheckTimer;
    private System.Windows.Forms.Timer updateBlinkTimer;
    private System.Windows.Forms.Timer messageCheckTimer;
    private System.Windows.Forms.Timer warningMarqueeTimer;
    private System.Windows.Forms.Button btnUpdate;
    private System.Windows.Forms.GroupBox monthlyPercentGroupBox;
    private System.Windows.Forms.LinkLabel percentMoreInfo;
    private System.Windows.Forms.Label monthlySendPercent;
    private System.Windows.Forms.Label versionLabel;
    private System.Windows.Forms.Label companyNameLabel;
    private System.Windows.Forms.Panel warningPanel;
    private System.Windows.Forms.Label warningMessageLabel;
    private System.Windows.Forms.Label footerSeparatorLabel;
    private System.Windows.Forms.LinkLabel onlineSupport;
}
