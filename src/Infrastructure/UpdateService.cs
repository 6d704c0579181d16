/*
 * Checks a remote XML manifest for a newer build of the running assembly. On the interactive path
 * it downloads the zip, extracts it to a temp folder and hands off to a generated batch script
 * that copies the files over the program and restarts it. Both check methods fetch the manifest
 * through GetUpdateInfoAsync and compare versions with IsNewVersionAvailable. Only
 * CheckForUpdatesAsync installs. The shared _isUpdating flag stops the two from overlapping.
 * _updateAvailable is cached, and UpdateAvailableChanged fires whenever it flips. The batch file
 * must be written before StartUpdateBatch runs it and exits the application.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

internal sealed class UpdateService : IDisposable
{
    /// <summary>
    /// The manifest address comes from the UpdateUrl setting. When that is blank, the built-in
    /// default is used, with a trailing slash trimmed by Setting.
    /// </summary>
    private static string UpdateUrl => ZenbetixDefaults.Setting("UpdateUrl", "https://dl.vendor-api.example/sepasclient/update.xml");
    /// <summary>
    /// One client with a 30-second timeout serves both the manifest and the zip download. Dispose
    /// releases it.
    /// </summary>
    private readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(30) };
    /// <summary>
    /// Set at the start of either check and cleared in its finally block, so a second call during a
    /// check returns early.
    /// </summary>
    private bool _isUpdating;
    private bool _updateAvailable;

    /// <summary>
    /// Raised only when availability actually changes; see SetUpdateAvailable.
    /// </summary>
    public event EventHandler<bool>? UpdateAvailableChanged;

    public bool IsUpdateAvailable => _updateAvailable;

    /// <summary>
    /// While another check is running, this returns the last cached result instead of waiting. Any
    /// failure, including a network error, bad XML or cancellation, counts as "no update" and never
    /// reaches the caller.
    /// </summary>
    public async Task<bool> CheckForUpdatesSilentlyAsync(CancellationToken cancellationToken = default)
    {
        if (_isUpdating)
        {
            return _updateAvailable;
        }

        try
        {
            _isUpdating = true;
            var updateInfo = await GetUpdateInfoAsync(cancellationToken);
            var available = updateInfo is not null && IsNewVersionAvailable(updateInfo.Version);
            SetUpdateAvailable(available);
            return available;
        }
        catch
        {
            SetUpdateAvailable(false);
            return false;
        }
        finally
        {
            _isUpdating = false;
        }
    }

    /// <summary>
    /// Returns true only after the user accepts and the batch script has been launched. In that
    /// case Application.Exit has already been requested. Every other outcome, including errors,
    /// which are shown in a message box, returns false.
    /// </summary>
    public async Task<bool> CheckForUpdatesAsync(IWin32Window owner, Action<string>? progress = null, CancellationToken cancellationToken = default)
    {
        if (_isUpdating)
        {
            return false;
        }

        try
        {
            _isUpdating = true;
            progress?.Invoke("در حال بررسی بروزرسانی...");

            var updateInfo = await GetUpdateInfoAsync(cancellationToken);
            // A manifest without a url element counts the same as "already up to date".
            if (updateInfo is null || !IsNewVersionAvailable(updateInfo.Version))
            {
                SetUpdateAvailable(false);
                MessageBox.Show(owner, "نسخه فعلی برنامه بروز است.", "بروزرسانی", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                return false;
            }

            SetUpdateAvailable(true);

            var answer = MessageBox.Show(owner, "نسخه جدید (" + updateInfo.Version + ") موجود است. آیا نصب شود؟", "بروزرسانی موجود", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            if (answer != DialogResult.Yes)
            {
                return false;
            }

            // This step writes update.bat. StartUpdateBatch below only runs the file, so the
            // download must finish first.
            await DownloadAndInstallUpdateAsync(updateInfo, progress, cancellationToken);
            MessageBox.Show(owner, "فایل بروزرسانی آماده شد. برنامه برای نصب بسته می‌شود.", "بروزرسانی", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            StartUpdateBatch();
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(owner, "خطا در بروزرسانی: " + ex.Message, "Zenbetix", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            return false;
        }
        finally
        {
            _isUpdating = false;
        }
    }

    private async Task<UpdateInfo?> GetUpdateInfoAsync(CancellationToken cancellationToken)
    {
        using var httpResponse = await _httpClient.GetAsync(UpdateUrl, cancellationToken);
        httpResponse.EnsureSuccessStatusCode();
        var response = await httpResponse.Content.ReadAsStringAsync();

        var doc = XDocument.Parse(response);
        var url = doc.Root?.Element("url")?.Value;
        if (string.IsNullOrWhiteSpace(url))
        {
            return null;
        }

        return new UpdateInfo
        {
            Version = doc.Root?.Element("version")?.Value ?? "1.0.0.0",
            DownloadUrl = url,
            ChangelogUrl = doc.Root?.Element("changelog")?.Value,
            IsMandatory = bool.TryParse(doc.Root?.Element("mandatory")?.Value, out var mandatory) && mandatory
        };
    }

    private bool IsNewVersionAvailable(string newVersion)
    {
        return Version.TryParse(newVersion, out var latest)
               && Version.TryParse(GetCurrentVersion(), out var current)
               && latest > current;
    }

    private static string GetCurrentVersion()
    {
        return Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "1.0.0.0";
    }

    private async Task DownloadAndInstallUpdateAsync(UpdateInfo updateInfo, Action<string>? progress, CancellationToken cancellationToken)
    {
        progress?.Invoke("در حال دانلود بروزرسانی...");

        // The temp zip is named after the last segment of the URL path, so ".../pkg/Update.zip"
        // gives "Update.zip". A URL whose path ends in "/" yields an empty name and falls back to
        // "ZenbetixUpdate.zip".
        var zipFileName = Path.GetFileName(new Uri(updateInfo.DownloadUrl).LocalPath);
        var tempZipPath = Path.Combine(Path.GetTempPath(), string.IsNullOrWhiteSpace(zipFileName) ? "ZenbetixUpdate.zip" : zipFileName);

        // The response and file stream are disposed before extraction, so the zip is fully written
        // and closed when it is opened.
        using (var response = await _httpClient.GetAsync(updateInfo.DownloadUrl, cancellationToken))
        {
            response.EnsureSuccessStatusCode();
            using var fileStream = File.Create(tempZipPath);
            await response.Content.CopyToAsync(fileStream);
        }

        progress?.Invoke("در حال استخراج بروزرسانی...");

        // The folder name is stamped to the second, giving each run a fresh directory, so
        // extraction does not meet existing files.
        var tempExtractDir = Path.Combine(Path.GetTempPath(), "Zenbetix_Update_" + DateTime.Now.ToString("yyyyMMdd_HHmmss"));
        Directory.CreateDirectory(tempExtractDir);
        ZipFile.ExtractToDirectory(tempZipPath, tempExtractDir);

        // The script is generated before the zip is removed. A failed delete is ignored, because
        // the update can proceed without it.
        CreateUpdateBatchFile(AppContext.BaseDirectory, tempExtractDir);
        try
        {
            File.Delete(tempZipPath);
        }
        catch
        {
        }
    }

    private static void CreateUpdateBatchFile(string appDirectory, string tempExtractDir)
    {
        // Targets the entry assembly's file. It falls back to "ResultService.exe" in the
        // application directory when the location is unavailable.
        var exePath = Assembly.GetEntryAssembly()?.Location ?? Path.Combine(appDirectory, "ResultService.exe");
        var exeName = Path.GetFileName(exePath);
        var batchPath = Path.Combine(appDirectory, "update.bat");
        // In order, the script force-kills every process with the executable's name, waits two
        // seconds so the files are released, copies the extracted tree over the application
        // directory, restarts the program, removes the temp folder and finally deletes itself
        // through %~f0.
        var script =
            "@echo off\n" +
            $"taskkill /F /IM \"{exeName}\" 2>NUL\n" +
            "timeout /t 2 /nobreak >nul\n" +
            $"xcopy \"{tempExtractDir}\\*\" \"{appDirectory}\" /Y /E /I\n" +
            $"start \"\" \"{exePath}\"\n" +
            $"rmdir /S /Q \"{tempExtractDir}\"\n" +
            "del \"%~f0\"";

        // Any existing update.bat in the application directory is overwritten.
        File.WriteAllText(batchPath, script);
    }

    /// <summary>
    /// Runs update.bat hidden through the shell, then asks WinForms to exit. The script's taskkill
    /// also ends the process if it is still alive.
    /// </summary>
    private static void StartUpdateBatch()
    {
        var batchPath = Path.Combine(AppContext.BaseDirectory, "update.bat");
        Process.Start(new ProcessStartInfo
        {
            FileName = batchPath,
            UseShellExecute = true,
            WindowStyle = ProcessWindowStyle.Hidden
        });

        System.Windows.Forms.Application.Exit();
    }

    /// <summary>
    /// The event fires only on a real change, so repeated checks with the same outcome raise
    /// nothing.
    /// </summary>
    private void SetUpdateAvailable(bool available)
    {
        if (_updateAvailable == available)
        {
            return;
        }

        _updateAvailable = available;
        UpdateAvailableChanged?.Invoke(this, available);
    }

    public void Dispose()
    {
        _httpClient.Dispose();
    }
}

/// <summary>
/// Values parsed from the update manifest. Version and DownloadUrl are always set when an instance
/// is returned.
/// </summary>
internal sealed class UpdateInfo
{
    public string Version { get; set; } = "";
    public string DownloadUrl { get; set; } = "";
    public string? ChangelogUrl { get; set; }
    public bool IsMandatory { get; set; }
}
