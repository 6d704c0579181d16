/*
 * Edits an AppSettings object in place through a fixed dialog. The constructor keeps the object,
 * builds the controls, then copies its values into them. Saving copies the values back, trimming
 * every text field except the password, then sets DialogResult to OK and closes. The four
 * credential fields are enabled only while the governmental-center box is checked, both on load
 * and whenever it changes.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Zenbetix.Core;

namespace Zenbetix.UI;

internal sealed partial class SettingsForm : Form
{
    private GroupBox? authGroupBox;
    private Label? siamIdLabel;
    private TextBox? siamIdTextBox;
    private Label? universityIdLabel;
    private TextBox? universityIdTextBox;
    private Label? pidLabel;
    private TextBox? pidTextBox;
    private Label? authorizationLabel;
    private TextBox? authorizationTextBox;
    private GroupBox? credentialsGroupBox;
    private CheckBox? governmentalCenterCheckBox;
    private Label? usernameLabel;
    private TextBox? usernameTextBox;
    private Label? passwordLabel;
    private TextBox? passwordTextBox;
    private GroupBox? otherGroupBox;
    private Label? nationalCodeSourceLabel;
    private ComboBox? nationalCodeSourceComboBox;
    private Button? saveButton;
    private CheckBox? runAtStartupCheckBox;
    private Button? openSiamWebsite;

    public SettingsForm(AppSettings settings)
    {
        Settings = settings;
        // InitializeComponent must run before LoadSettings, because the control fields stay null
        // until it creates them.
        InitializeComponent();
        LoadSettings();
    }

    public AppSettings Settings { get; }

    private void LoadSettings()
    {
        siamIdTextBox!.Text = Settings.SiamId;
        universityIdTextBox!.Text = Settings.UniversityId;
        pidTextBox!.Text = Settings.Pid;
        authorizationTextBox!.Text = Settings.Authorization;
        usernameTextBox!.Text = Settings.Username;
        passwordTextBox!.Text = Settings.Password;
        governmentalCenterCheckBox!.Checked = Settings.IsGovernmentalCenter;
        runAtStartupCheckBox!.Checked = Settings.RunAtStartup;
        // Any value other than "BookNum" selects the first combo item, so a missing or unknown
        // source loads as that choice.
        nationalCodeSourceComboBox!.SelectedItem = Settings.NationalCodeSource == "BookNum" ? "شماره دفترچه" : "کد ملی";
        usernameTextBox.Enabled = Settings.IsGovernmentalCenter;
        passwordTextBox.Enabled = Settings.IsGovernmentalCenter;
        pidTextBox.Enabled = Settings.IsGovernmentalCenter;
        authorizationTextBox.Enabled = Settings.IsGovernmentalCenter;
    }

    private void SaveSettings()
    {
        Settings.SiamId = siamIdTextBox!.Text.Trim();
        Settings.UniversityId = universityIdTextBox!.Text.Trim();
        Settings.Pid = pidTextBox!.Text.Trim();
        Settings.Authorization = authorizationTextBox!.Text.Trim();
        Settings.Username = usernameTextBox!.Text.Trim();
        // The password is stored untrimmed, so leading or trailing spaces stay part of it.
        Settings.Password = passwordTextBox!.Text;
        Settings.IsGovernmentalCenter = governmentalCenterCheckBox!.Checked;
        Settings.RunAtStartup = runAtStartupCheckBox!.Checked;
        // With no selection, SelectedItem is null, the comparison fails and "Nic" is stored.
        Settings.NationalCodeSource = nationalCodeSourceComboBox!.SelectedItem?.ToString() == "شماره دفترچه" ? "BookNum" : "Nic";
    }

    private void saveButton_Click(object? sender, EventArgs e)
    {
        SaveSettings();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void openSiamWebsite_Click(object? sender, EventArgs e)
    {
        // UseShellExecute lets the shell open the address in the default browser, since on .NET
        // Core Process.Start cannot launch a URL without it.
        Process.Start(new ProcessStartInfo { FileName = "https://siam.behdasht.gov.ir/", UseShellExecute = true });
    }

    /// <summary>
    /// LoadSettings sets the same enabled states directly, because assigning Checked its current
    /// value raises no CheckedChanged event.
    /// </summary>
    private void governmentalCenterCheckBox_CheckedChanged(object? sender, EventArgs e)
    {
        usernameTextBox!.Enabled = governmentalCenterCheckBox!.Checked;
        passwordTextBox!.Enabled = governmentalCenterCheckBox.Checked;
        pidTextBox!.Enabled = governmentalCenterCheckBox.Checked;
        authorizationTextBox!.Enabled = governmentalCenterCheckBox.Checked;
    }
}
