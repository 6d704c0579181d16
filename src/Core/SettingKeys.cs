/*
 * Maps each stored setting to the fixed key string used to save and load it. The key text often
 * differs from the constant's name. For example, UniversityId is stored under "SiamId2". Renaming
 * a value here would stop existing stored settings from being found.
 */
namespace Zenbetix.Core;

internal static class SettingKeys
{
    public const string SiamId = "SiamId";
    /// <summary>
    /// The key text is "SiamId2", not "UniversityId", and it must match what is already stored.
    /// </summary>
    public const string UniversityId = "SiamId2";
    public const string Pid = "PIDBehdasht";
    public const string Authorization = "AuthorizationBehdasht";
    public const string Username = "usernameBehdasht";
    public const string Password = "passwordBehdasht";
    public const string IsGovernmentalCenter = "IsGovernmentalCenter";
    public const string NationalCodeSource = "NationalCodeSource";
    public const string BoolSign = "boolsign";
    public const string BoolComplete = "boolComplete";
    public const string BoolAnsDeliveryToAnswering = "boolAnsDeliveryToAnswering";
    public const string BoolApprove = "boolApprove";
    public const string BoolBeta = "boolbeta";
    public const string BetaText = "betetxt";
    public const string TimerEnabled = "TimerEnabled";
    public const string TimerTime1 = "TimerTime1";
    public const string TimerTime2 = "TimerTime2";
    public const string TimerTime3 = "TimerTime3";
    public const string TimerDaysBack = "TimerDaysBack";
    public const string LastRunTime = "LastRunTime";
    public const string RunAtStartup = "RunAtStartup";
    public const string ManualSendFilter = "ManualSendFilter";
    public const string TimerFilter = "TimerFilter";

    /// <summary>
    /// Builds a key for each reception. For example, reception "R12" gives
    /// "Result:R12:CompositionUID".
    /// </summary>
    public static string ResultCompositionUid(string receptionId) => "Result:" + receptionId + ":CompositionUID";
}
