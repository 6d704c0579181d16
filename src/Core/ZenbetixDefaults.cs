/*
 * Central constants and configuration lookups for endpoints, fixed payload values and database
 * access. Endpoint URLs are properties, not constants, because they read App.config at each access
 * through Setting. The token-proxy base switches to a legacy address on Windows 7 and older. Every
 * proxy and direct-gateway endpoint is built by appending a path to one of two bases, so changing
 * a base moves all of its endpoints together.
 */
using System;
using System.Configuration;

namespace Zenbetix.Core;

internal static class ZenbetixDefaults
{
    public const string TokenProxyDomainBaseUrl = "https://zenbetix.vendor-api.example";
    public const string TokenProxyLegacyIpBaseUrl = "http://203.0.113.10:2345";
    /// <summary>
    /// Read from App.config on every access. They are null when the key is absent.
    /// </summary>
    public static string TokenProxyUsername => ConfigurationManager.AppSettings["TokenProxyUsername"];
    public static string TokenProxyPassword => ConfigurationManager.AppSettings["TokenProxyPassword"];

    /// <summary>
    /// On Windows 7 or older, the legacy IP base is used and the TokenProxyBaseUrl setting is
    /// ignored. Otherwise the configured value is used, or the domain default when the setting is
    /// blank.
    /// </summary>
    public static string TokenProxyBaseUrl => IsWindows7OrOlder() ? TokenProxyLegacyIpBaseUrl : Setting("TokenProxyBaseUrl", TokenProxyDomainBaseUrl);
    /// <summary>
    /// Each proxy endpoint is the current base plus a fixed path, so all four follow the Windows
    /// check and the configuration override.
    /// </summary>
    public static string TokenProxyAuthUrl => TokenProxyBaseUrl + "/AuthHelpers";
    public static string TokenProxyZenbetixTokenUrl => TokenProxyBaseUrl + "/ZenbetixToken";
    public static string ProxyAdmissionUrl => TokenProxyBaseUrl + "/ZenbetixGateway/Admission";
    public static string ProxyLabResultUrl => TokenProxyBaseUrl + "/ZenbetixGateway/LabResult";
    public const string DirectGatewayDefaultBaseUrl = "https://apigateway.behdasht.gov.ir";
    /// <summary>
    /// Direct gateway endpoints share this base, which the DirectGatewayBaseUrl setting can
    /// override.
    /// </summary>
    public static string DirectGatewayBaseUrl => Setting("DirectGatewayBaseUrl", DirectGatewayDefaultBaseUrl);
    public static string DirectZenbetixTokenUrl => DirectGatewayBaseUrl + "/oauth/token";
    public static string DirectLabResultUrl => DirectGatewayBaseUrl + "/api/client/apim/v1/zenbetix/gwlaboratoryresult/LISSaveLaboratoryResult";
    public static string DirectAdmissionUrl => DirectGatewayBaseUrl + "/api/client/apim/v1/mohmeservices/gwHisLive/HISLiveAdmission";

    /// <summary>
    /// Fixed identifiers and coded values. None of them is read from configuration.
    /// </summary>
    public const string SystemId = "<system-id>";
    public const string LocalId = "<local-id>";
    public const string CommitterMedId = "<committer-med-id>";
    public const string EmsId = "987654321";
    public const string InstituteId = "<institute-id>";
    public const string ReasonCode = "D01006";
    public const string ReasonValue = "Pain,abdominal";
    public const string ReasonTerminology = "ICPC2P";
    public const string AdmissionTypeCode = "1";
    public const string AdmissionTypeValue = "سرپایی";
    public const string AdmissionTypeTerminology = "thritaEHR.admissionType";
    public const string WardTypeCode = "400";
    public const string WardTypeValue = "داخلی جنرال";
    public const string WardTypeTerminology = "thritaEHR.WardType";
    public const string DefaultBed = "3";
    public const string DefaultRoom = "2";
    public const string LabCategoryCode = "CLIN";
    public const string LabCategoryValue = "CLIN";
    public const string LabResultStatusCode = "1.1.2.3";
    public const string LabResultStatusValue = "گزارش نهایی )تایید شده(";
    public const string LabResultStatusTerminology = "ThritaEHR";

    /// <summary>
    /// Database access values. The password is read from App.config, while the user and database
    /// names are fixed.
    /// </summary>
    public const string LaboratoryUdlFileName = "Laboratory.udl";
    public const string SqlDatabaseName = "Laboratory";
    public const string SqlUserId = "Sa";
    public static string StaticSqlPassword => ConfigurationManager.AppSettings["StaticSqlPassword"];
    public const int MaxPasswordRetryDays = 300;

    /// <summary>
    /// An address from the program's App.config, or today's address when the setting is blank.
    /// </summary>
    public static string Setting(string key, string defaultValue)
    {
        // A blank or missing value falls back to the default. Otherwise the value is trimmed and
        // trailing slashes are removed, so paths appended later do not double the slash. For
        // example, " base// " gives "base".
        var value = ConfigurationManager.AppSettings[key];
        return string.IsNullOrWhiteSpace(value) ? defaultValue : value.Trim().TrimEnd('/');
    }

    /// <summary>
    /// True only on Windows with a major version below 6, or 6.0 and 6.1. On any non-Windows
    /// platform it returns false.
    /// </summary>
    private static bool IsWindows7OrOlder()
    {
        var version = Environment.OSVersion.Version;
        return PlatformHelper.IsWindows() && (version.Major < 6 || version.Major == 6 && version.Minor <= 1);
    }
}
