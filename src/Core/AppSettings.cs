/*
 * Holds the connection and sending options for the API. ValidateForApi checks that the required
 * values are present before any call is made. The IDs are always required. The credential fields
 * are required only when IsGovernmentalCenter is set.
 */
using System;

namespace Zenbetix.Core;

internal sealed class AppSettings
{
    public string SiamId { get; set; } = "";
    public string UniversityId { get; set; } = "";
    public string Pid { get; set; } = "";
    public string Authorization { get; set; } = "";
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public bool IsGovernmentalCenter { get; set; }
    /// <summary>
    /// Defaults to "Nic", so a new instance names that source unless it is overwritten.
    /// </summary>
    public string NationalCodeSource { get; set; } = "Nic";
    public bool SendSigned { get; set; } = true;
    public bool SendCompleted { get; set; }
    public bool SendDelivered { get; set; }
    public bool SendApproved { get; set; }
    public bool SendBeta { get; set; }
    public string BetaText { get; set; } = "";
    public bool RunAtStartup { get; set; }

    /// <summary>
    /// Throws InvalidOperationException on the first blank required value, in the order written, so
    /// only one missing setting is reported per call. For example, with both SiamId and
    /// UniversityId blank, only the SiamId error is raised.
    /// </summary>
    public void ValidateForApi()
    {
        if (string.IsNullOrWhiteSpace(SiamId))
        {
            throw new InvalidOperationException("شناسه سیام تنظیم نشده است.");
        }

        if (string.IsNullOrWhiteSpace(UniversityId))
        {
            throw new InvalidOperationException("شناسه دانشگاه تنظیم نشده است.");
        }

        // These four checks are skipped entirely for non-governmental centers, so Pid, Username,
        // Password and Authorization may stay blank there.
        if (IsGovernmentalCenter && string.IsNullOrWhiteSpace(Pid))
        {
            throw new InvalidOperationException("PID تنظیم نشده است.");
        }

        if (IsGovernmentalCenter && string.IsNullOrWhiteSpace(Username))
        {
            throw new InvalidOperationException("نام کاربری وزارت بهداشت تنظیم نشده است");
        }

        if (IsGovernmentalCenter && string.IsNullOrWhiteSpace(Password))
        {
            throw new InvalidOperationException("رمز عبور وزارت بهداشت تنظیم نشده است");
        }

        if (IsGovernmentalCenter && string.IsNullOrWhiteSpace(Authorization))
        {
            throw new InvalidOperationException("Authorization پایه تنظیم نشده است");
        }
    }
}
