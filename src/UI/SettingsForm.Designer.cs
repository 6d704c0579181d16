using System.Drawing;
using System.Windows.Forms;

namespace Zenbetix.UI;

internal sealed partial class SettingsForm
{
    private System.ComponentModel.IContainer? components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        authGroupBox = new GroupBox();
        openSiamWebsite = new Button();
        universityIdLabel = new Label();
        siamIdLabel = new Label();
        universityIdTextBox = new TextBox();
        siamIdTextBox = new TextBox();
        pidLabel = new Label();
        pidTextBox = new TextBox();
        authorizationLabel = new Label();
        authorizationTextBox = new TextBox();
        credentialsGroupBox = new GroupBox();
        governmentalCenterCheckBox = new CheckBox();
        usernameLabel = new Label();
        usernameTextBox = new TextBox();
        passwordTextBox = new TextBox();
        passwordLabel = new Label();
        otherGroupBox = new GroupBox();
        runAtStartupCheckBox = new CheckBox();
        nationalCodeSourceComboBox = new ComboBox();
        nationalCodeSourceLabel = new Label();
        saveButton = new Button();
        authGroupBox.SuspendLayout();
        credentialsGroupBox.SuspendLayout();
        otherGroupBox.SuspendLayout();
        SuspendLayout();
        // 
        // authGroupBox
        // 
        authGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        authGroupBox.Controls.Add(openSiamWebsite);
        authGroupBox.Controls.Add(universityIdLabel);
        authGroupBox.Controls.Add(siamIdLabel);
        authGroupBox.Controls.Add(universityIdTextBox);
        authGroupBox.Controls.Add(siamIdTextBox);
        authGroupBox.Location = new Point(15, 11);
        authGroupBox.Margin = new Padding(3, 2, 3, 2);
        authGroupBox.Name = "authGroupBox";
        authGroupBox.Padding = new Padding(10, 7, 10, 7);
        authGroupBox.Size = new Size(543, 121);
        authGroupBox.TabIndex = 0;
        authGroupBox.TabStop = false;
        authGroupBox.Text = "اطلاعات احراز هویت سپاس";
        // 
        // openSiamWebsite
        // 
        openSiamWebsite.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        openSiamWebsite.Location = new Point(13, 84);
        openSiamWebsite.Margin = new Padding(3, 2, 3, 2);
        openSiamWebsite.Name = "openSiamWebsite";
        openSiamWebsite.Size = new Size(116, 28);
        openSiamWebsite.TabIndex = 0;
        openSiamWebsite.Text = "دریافت کد سیام";
        openSiamWebsite.UseVisualStyleBackColor = true;
        openSiamWebsite.Click += openSiamWebsite_Click;
        // 
        // universityIdLabel
        // 
        universityIdLabel.AutoSize = true;
        universityIdLabel.Location = new Point(404, 54);
        universityIdLabel.Name = "universityIdLabel";
        universityIdLabel.Size = new Size(73, 14);
        universityIdLabel.TabIndex = 2;
        universityIdLabel.Text = "کد سیام والد";
        // 
        // siamIdLabel
        // 
        siamIdLabel.AutoSize = true;
        siamIdLabel.Location = new Point(404, 28);
        siamIdLabel.Name = "siamIdLabel";
        siamIdLabel.Size = new Size(51, 14);
        siamIdLabel.TabIndex = 0;
        siamIdLabel.Text = "کد سیام";
        // 
        // universityIdTextBox
        // 
        universityIdTextBox.Location = new Point(13, 50);
        universityIdTextBox.Margin = new Padding(3, 2, 3, 2);
        universityIdTextBox.Name = "universityIdTextBox";
        universityIdTextBox.RightToLeft = RightToLeft.No;
        universityIdTextBox.Size = new Size(385, 22);
        universityIdTextBox.TabIndex = 3;
        // 
        // siamIdTextBox
        // 
        siamIdTextBox.Location = new Point(13, 24);
        siamIdTextBox.Margin = new Padding(3, 2, 3, 2);
        siamIdTextBox.Name = "siamIdTextBox";
        siamIdTextBox.RightToLeft = RightToLeft.No;
        siamIdTextBox.Size = new Size(385, 22);
        siamIdTextBox.TabIndex = 1;
        // 
        // pidLabel
        // 
        pidLabel.AutoSize = true;
        pidLabel.Location = new Point(404, 80);
        pidLabel.Name = "pidLabel";
        pidLabel.Size = new Size(121, 14);
        pidLabel.TabIndex = 4;
        pidLabel.Text = "شناسه سازمان (PID)";
        // 
        // pidTextBox
        // 
        pidTextBox.Location = new Point(13, 76);
        pidTextBox.Margin = new Padding(3, 2, 3, 2);
        pidTextBox.Name = "pidTextBox";
        pidTextBox.Size = new Size(385, 22);
        pidTextBox.TabIndex = 5;
        // 
        // authorizationLabel
        // 
        authorizationLabel.AutoSize = true;
        authorizationLabel.Location = new Point(404, 106);
        authorizationLabel.Name = "authorizationLabel";
        authorizationLabel.Size = new Size(133, 14);
        authorizationLabel.TabIndex = 6;
        authorizationLabel.Text = "کد مجوز (Authorization)";
        // 
        // authorizationTextBox
        // 
        authorizationTextBox.Location = new Point(13, 102);
        authorizationTextBox.Margin = new Padding(3, 2, 3, 2);
        authorizationTextBox.Name = "authorizationTextBox";
        authorizationTextBox.Size = new Size(385, 22);
        authorizationTextBox.TabIndex = 7;
        // 
        // credentialsGroupBox
        // 
        credentialsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        credentialsGroupBox.Controls.Add(governmentalCenterCheckBox);
        credentialsGroupBox.Controls.Add(pidLabel);
        credentialsGroupBox.Controls.Add(usernameLabel);
        credentialsGroupBox.Controls.Add(pidTextBox);
        credentialsGroupBox.Controls.Add(authorizationLabel);
        credentialsGroupBox.Controls.Add(usernameTextBox);
        credentialsGroupBox.Controls.Add(authorizationTextBox);
        credentialsGroupBox.Controls.Add(passwordTextBox);
        credentialsGroupBox.Controls.Add(passwordLabel);
        credentialsGroupBox.Location = new Point(15, 136);
        credentialsGroupBox.Margin = new Padding(3, 2, 3, 2);
        credentialsGroupBox.Name = "credentialsGroupBox";
        credentialsGroupBox.Padding = new Padding(10, 7, 10, 7);
        credentialsGroupBox.Size = new Size(543, 138);
        credentialsGroupBox.TabIndex = 1;
        credentialsGroupBox.TabStop = false;
        credentialsGroupBox.Text = "مراکز دولتی یا مراکز دارای APN اختصاصی";
        // 
        // governmentalCenterCheckBox
        // 
        governmentalCenterCheckBox.AutoSize = true;
        governmentalCenterCheckBox.Location = new Point(349, 24);
        governmentalCenterCheckBox.Margin = new Padding(3, 2, 3, 2);
        governmentalCenterCheckBox.Name = "governmentalCenterCheckBox";
        governmentalCenterCheckBox.Size = new Size(49, 18);
        governmentalCenterCheckBox.TabIndex = 0;
        governmentalCenterCheckBox.Text = "فعال";
        governmentalCenterCheckBox.UseVisualStyleBackColor = true;
        governmentalCenterCheckBox.CheckedChanged += governmentalCenterCheckBox_CheckedChanged;
        // 
        // usernameLabel
        // 
        usernameLabel.AutoSize = true;
        usernameLabel.Location = new Point(404, 54);
        usernameLabel.Name = "usernameLabel";
        usernameLabel.Size = new Size(57, 14);
        usernameLabel.TabIndex = 8;
        usernameLabel.Text = "نام کاربری";
        // 
        // usernameTextBox
        // 
        usernameTextBox.Location = new Point(222, 50);
        usernameTextBox.Margin = new Padding(3, 2, 3, 2);
        usernameTextBox.Name = "usernameTextBox";
        usernameTextBox.Size = new Size(176, 22);
        usernameTextBox.TabIndex = 1;
        // 
        // passwordTextBox
        // 
        passwordTextBox.Location = new Point(13, 50);
        passwordTextBox.Margin = new Padding(3, 2, 3, 2);
        passwordTextBox.Name = "passwordTextBox";
        passwordTextBox.Size = new Size(151, 22);
        passwordTextBox.TabIndex = 3;
        passwordTextBox.UseSystemPasswordChar = true;
        // 
        // passwordLabel
        // 
        passwordLabel.AutoSize = true;
        passwordLabel.Location = new Point(170, 54);
        passwordLabel.Name = "passwordLabel";
        passwordLabel.Size = new Size(46, 14);
        passwordLabel.TabIndex = 9;
        passwordLabel.Text = "رمز عبور";
        // 
        // otherGroupBox
        // 
        otherGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        otherGroupBox.Controls.Add(runAtStartupCheckBox);
        otherGroupBox.Controls.Add(nationalCodeSourceComboBox);
        otherGroupBox.Controls.Add(nationalCodeSourceLabel);
        otherGroupBox.Location = new Point(15, 278);
        otherGroupBox.Margin = new Padding(3, 2, 3, 2);
        otherGroupBox.Name = "otherGroupBox";
        otherGroupBox.Padding = new Padding(10, 7, 10, 7);
        otherGroupBox.Size = new Size(543, 82);
        otherGroupBox.TabIndex = 3;
        otherGroupBox.TabStop = false;
        otherGroupBox.Text = "سایر تنظیمات";
        // 
        // runAtStartupCheckBox
        // 
        runAtStartupCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        runAtStartupCheckBox.AutoSize = true;
        runAtStartupCheckBox.Location = new Point(235, 25);
        runAtStartupCheckBox.Name = "runAtStartupCheckBox";
        runAtStartupCheckBox.Size = new Size(163, 18);
        runAtStartupCheckBox.TabIndex = 2;
        runAtStartupCheckBox.Text = "اجرای برنامه با شروع ویندوز";
        runAtStartupCheckBox.UseVisualStyleBackColor = true;
        // 
        // nationalCodeSourceComboBox
        // 
        nationalCodeSourceComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        nationalCodeSourceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        nationalCodeSourceComboBox.FormattingEnabled = true;
        nationalCodeSourceComboBox.Items.AddRange(new object[] { "کد ملی", "شماره دفترچه" });
        nationalCodeSourceComboBox.Location = new Point(222, 48);
        nationalCodeSourceComboBox.Margin = new Padding(3, 2, 3, 2);
        nationalCodeSourceComboBox.Name = "nationalCodeSourceComboBox";
        nationalCodeSourceComboBox.Size = new Size(176, 22);
        nationalCodeSourceComboBox.TabIndex = 1;
        // 
        // nationalCodeSourceLabel
        // 
        nationalCodeSourceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        nationalCodeSourceLabel.AutoSize = true;
        nationalCodeSourceLabel.Location = new Point(404, 51);
        nationalCodeSourceLabel.Name = "nationalCodeSourceLabel";
        nationalCodeSourceLabel.Size = new Size(97, 14);
        nationalCodeSourceLabel.TabIndex = 0;
        nationalCodeSourceLabel.Text = "منبع کد ملی بیمار";
        // 
        // saveButton
        // 
        saveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        saveButton.Location = new Point(448, 373);
        saveButton.Margin = new Padding(3, 2, 3, 2);
        saveButton.Name = "saveButton";
        saveButton.Size = new Size(110, 28);
        saveButton.TabIndex = 0;
        saveButton.Text = "ذخیره تنظیمات";
        saveButton.UseVisualStyleBackColor = true;
        saveButton.Click += saveButton_Click;
        // 
        // SettingsForm
        // 
        AcceptButton = saveButton;
        AutoScaleDimensions = new SizeF(7F, 14F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(570, 412);
        Controls.Add(saveButton);
        Controls.Add(authGroupBox);
        Controls.Add(otherGroupBox);
        Controls.Add(credentialsGroupBox);
        Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        Margin = new Padding(3, 2, 3, 2);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "SettingsForm";
        RightToLeft = RightToLeft.Yes;
        RightToLeftLayout = true;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "تنظیمات سپاس";
        authGroupBox.ResumeLayout(false);
        authGroupBox.PerformLayout();
        credentialsGroupBox.ResumeLayout(false);
        credentialsGroupBox.PerformLayout();
        otherGroupBox.ResumeLayout(false);
        otherGroupBox.PerformLayout();
        ResumeLayout(false);
    }
}
