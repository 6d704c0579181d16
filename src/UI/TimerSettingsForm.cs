using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenbetix.Core;

namespace Zenbetix.UI
{
    internal sealed class TimerSettingsForm : Form
    {
        public TimerSettings Settings { get; private set; }

        public TimerSettingsForm(TimerSettings settings)
        {
            Settings = settings;
            InitializeComponent();
            // Must run after InitializeComponent, which creates filterComboBox, and before
            // SelectFilter, which needs the items.
            InitializeFilterCombo();

            enabledCheckBox.Checked = settings.Enabled;
            time1TextBox.Text = settings.Time1;
            time2TextBox.Text = settings.Time2;
            time3TextBox.Text = settings.Time3;
            SelectFilter(settings.Filter);
            // NumericUpDown.Value throws when set outside Minimum..Maximum, so the stored value is
            // clamped to 1–60 first; for example, 0 becomes 1 and 90 becomes 60.
            daysBackNumericUpDown.Value = Math.Min(Math.Max(settings.DaysBack, 1), 60);
        }

        private void InitializeFilterCombo()
        {
            filterComboBox.Items.Clear();
            filterComboBox.Items.AddRange(new object[]
            {
                new FilterItem("کامل", SendFilter.Completed),
                new FilterItem("تایید شده", SendFilter.Approved),
                new FilterItem("امضا شده", SendFilter.Signed),
                new FilterItem("تحویل جواب", SendFilter.DeliveredToAnswering),
                new FilterItem("Beta", SendFilter.Beta)
            });
            filterComboBox.SelectedIndex = 0;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (!ValidateTime(time1TextBox) || !ValidateTime(time2TextBox) || !ValidateTime(time3TextBox))
            {
                MessageBox.Show(this, "زمان‌ها باید با قالب HH:mm وارد شوند.", "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                return;
            }

            FilterItem selectedFilter = filterComboBox.SelectedItem as FilterItem;
            // Builds a new object, and callers read Settings after an OK result. LastRunTime is
            // carried over so saving does not reset it.
            Settings = new TimerSettings
            {
                Enabled = enabledCheckBox.Checked,
                Time1 = NormalizeTime(time1TextBox.Text),
                Time2 = NormalizeTime(time2TextBox.Text),
                Time3 = NormalizeTime(time3TextBox.Text),
                DaysBack = (int)daysBackNumericUpDown.Value,
                Filter = selectedFilter?.Value ?? SendFilter.Completed,
                LastRunTime = Settings.LastRunTime
            };

            DialogResult = DialogResult.OK;
            Close();
        }

        private static bool ValidateTime(MaskedTextBox textBox)
        {
            // MaskCompleted requires all four digits. The check against one day rejects any parsed
            // value of a full day or more.
            return textBox.MaskCompleted && TimeSpan.TryParse(textBox.Text, out TimeSpan value) && value < TimeSpan.FromDays(1);
        }

        private static string NormalizeTime(string value)
        {
            // Writes two-digit hours and minutes, e.g. 8:30 becomes "08:30". Text that does not
            // parse is returned unchanged.
            return TimeSpan.TryParse(value, out TimeSpan parsed)
                ? string.Format("{0:00}:{1:00}", (int)parsed.TotalHours, parsed.Minutes)
                : value;
        }

        private void SelectFilter(SendFilter filter)
        {
            for (int i = 0; i < filterComboBox.Items.Count; i++)
            {
                if (filterComboBox.Items[i] is FilterItem item && item.Value == filter)
                {
                    filterComboBox.SelectedIndex = i;
                    return;
                }
            }

            // A filter value with no matching item falls back to the first entry.
            filterComboBox.SelectedIndex = 0;
        }

        private sealed record FilterItem(string Text, SendFilter Value)
        {
            /// <summary>
            /// The combo box shows each item through ToString.
            /// </summary>
            public override string ToString() => Text;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            enabledCheckBox = new System.Windows.Forms.CheckBox();
            time1Label = new System.Windows.Forms.Label();
            time2Label = new System.Windows.Forms.Label();
            time3Label = new System.Windows.Forms.Label();
            filterLabel = new System.Windows.Forms.Label();
            daysBackLabel = new System.Windows.Forms.Label();
            filterComboBox = new System.Windows.Forms.ComboBox();
            time1TextBox = new System.Windows.Forms.MaskedTextBox();
            time2TextBox = new System.Windows.Forms.MaskedTextBox();
            time3TextBox = new System.Windows.Forms.MaskedTextBox();
            daysBackNumericUpDown = new System.Windows.Forms.NumericUpDown();
            saveButton = new System.Windows.Forms.Button();
            daysBackUnitLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(daysBackNumericUpDown)).BeginInit();
            SuspendLayout();
            // 
            // enabledCheckBox
            // 
            enabledCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            enabledCheckBox.AutoSize = true;
            enabledCheckBox.Location = new System.Drawing.Point(12, 10);
            enabledCheckBox.Name = "enabledCheckBox";
            enabledCheckBox.Size = new System.Drawing.Size(104, 18);
            enabledCheckBox.TabIndex = 0;
            enabledCheckBox.Text = "فعال کردن تایمر";
            enabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // time1Label
            // 
            time1Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            time1Label.AutoSize = true;
            time1Label.Location = new System.Drawing.Point(20, 38);
            time1Label.Name = "time1Label";
            time1Label.Size = new System.Drawing.Size(49, 14);
            time1Label.TabIndex = 2;
            time1Label.Text = "زمان اول";
            // 
            // time2Label
            // 
            time2Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            time2Label.AutoSize = true;
            time2Label.Location = new System.Drawing.Point(18, 66);
            time2Label.Name = "time2Label";
            time2Label.Size = new System.Drawing.Size(51, 14);
            time2Label.TabIndex = 4;
            time2Label.Text = "زمان دوم";
            // 
            // time3Label
            // 
            time3Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            time3Label.AutoSize = true;
            time3Label.Location = new System.Drawing.Point(12, 94);
            time3Label.Name = "time3Label";
            time3Label.Size = new System.Drawing.Size(57, 14);
            time3Label.TabIndex = 6;
            time3Label.Text = "زمان سوم";
            // 
            // filterLabel
            // 
            filterLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            filterLabel.AutoSize = true;
            filterLabel.Location = new System.Drawing.Point(40, 150);
            filterLabel.Name = "filterLabel";
            filterLabel.Size = new System.Drawing.Size(29, 14);
            filterLabel.TabIndex = 11;
            filterLabel.Text = "فیلتر";
            // 
            // daysBackLabel
            // 
            daysBackLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            daysBackLabel.AutoSize = true;
            daysBackLabel.Location = new System.Drawing.Point(20, 122);
            daysBackLabel.Name = "daysBackLabel";
            daysBackLabel.Size = new System.Drawing.Size(49, 14);
            daysBackLabel.TabIndex = 8;
            daysBackLabel.Text = "ارسال از";
            // 
            // filterComboBox
            // 
            filterComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            filterComboBox.FormattingEnabled = true;
            filterComboBox.Location = new System.Drawing.Point(75, 146);
            filterComboBox.Name = "filterComboBox";
            filterComboBox.Size = new System.Drawing.Size(132, 22);
            filterComboBox.TabIndex = 2;
            // 
            // time1TextBox
            // 
            time1TextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            time1TextBox.Location = new System.Drawing.Point(75, 34);
            time1TextBox.Mask = "00:00";
            time1TextBox.Name = "time1TextBox";
            time1TextBox.Size = new System.Drawing.Size(78, 22);
            time1TextBox.TabIndex = 4;
            time1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // time2TextBox
            // 
            time2TextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            time2TextBox.Location = new System.Drawing.Point(75, 62);
            time2TextBox.Mask = "00:00";
            time2TextBox.Name = "time2TextBox";
            time2TextBox.Size = new System.Drawing.Size(78, 22);
            time2TextBox.TabIndex = 6;
            time2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // time3TextBox
            // 
            time3TextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            time3TextBox.Location = new System.Drawing.Point(75, 90);
            time3TextBox.Mask = "00:00";
            time3TextBox.Name = "time3TextBox";
            time3TextBox.Size = new System.Drawing.Size(78, 22);
            time3TextBox.TabIndex = 8;
            time3TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // daysBackNumericUpDown
            // 
            daysBackNumericUpDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            daysBackNumericUpDown.Location = new System.Drawing.Point(75, 118);
            daysBackNumericUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            daysBackNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            daysBackNumericUpDown.Name = "daysBackNumericUpDown";
            daysBackNumericUpDown.Size = new System.Drawing.Size(78, 22);
            daysBackNumericUpDown.TabIndex = 10;
            daysBackNumericUpDown.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // saveButton
            // 
            saveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            saveButton.Location = new System.Drawing.Point(131, 193);
            saveButton.Name = "saveButton";
            saveButton.Size = new System.Drawing.Size(76, 28);
            saveButton.TabIndex = 12;
            saveButton.Text = "ذخیره";
            saveButton.UseVisualStyleBackColor = true;
            saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // daysBackUnitLabel
            // 
            daysBackUnitLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            daysBackUnitLabel.AutoSize = true;
            daysBackUnitLabel.Location = new System.Drawing.Point(159, 122);
            daysBackUnitLabel.Name = "daysBackUnitLabel";
            daysBackUnitLabel.Size = new System.Drawing.Size(42, 14);
            daysBackUnitLabel.TabIndex = 8;
            daysBackUnitLabel.Text = "روز قبل";
            // 
            // TimerSettingsForm
            // 
            AcceptButton = saveButton;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(219, 230);
            Controls.Add(saveButton);
            Controls.Add(daysBackNumericUpDown);
            Controls.Add(time3TextBox);
            Controls.Add(time2TextBox);
            Controls.Add(time1TextBox);
            Controls.Add(filterComboBox);
            Controls.Add(daysBackUnitLabel);
            Controls.Add(daysBackLabel);
            Controls.Add(time3Label);
            Controls.Add(time2Label);
            Controls.Add(time1Label);
            Controls.Add(filterLabel);
            Controls.Add(enabledCheckBox);
            Font = new System.Drawing.Font("Tahoma", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TimerSettingsForm";
            RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            RightToLeftLayout = true;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "تنظیمات ارسال خودکار";
            ((System.ComponentModel.ISupportInitialize)(daysBackNumericUpDown)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private CheckBox enabledCheckBox;
        private Label time1Label;
        private Label time2Label;
        private Label time3Label;
        private Label filterLabel;
        private Label daysBackLabel;
        private ComboBox filterComboBox;
        private MaskedTextBox time1TextBox;
        private MaskedTextBox time2TextBox;
        private MaskedTextBox time3TextBox;
        private NumericUpDown daysBackNumericUpDown;
        private Button saveButton;
        private Label daysBackUnitLabel;
        private IContainer components = null;

        #endregion
    }
}
