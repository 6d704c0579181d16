/*
 * One row of reception and test data, with each field named after its column. Almost every field
 * is nullable, so a row can come back with missing values. BitSex is the exception: it is a plain
 * bool, so an unset row reads as false. ReceptionId gives a trimmed, never-null key for lookups.
 */
using System;

namespace Zenbetix.Core;

internal sealed class LabReceptionRow
{
    public string? ChrReceptId { get; set; }
    public string? ChrReceptDate { get; set; }
    public string? ChrReceptTime { get; set; }
    public string? ChrBirthDate { get; set; }
    public string? ChrSaveDate { get; set; }
    public string? VchFname1 { get; set; }
    public string? VchLname1 { get; set; }
    public string? VchAddTel1 { get; set; }
    public string? VchCellPhone1 { get; set; }
    public string? VchBookNum { get; set; }
    public string? VchNic { get; set; }
    public long? TinInsurId { get; set; }
    public string? VchIssuerHid { get; set; }
    public string? VchTrackingCode { get; set; }
    public bool? BitIsTamin { get; set; }
    public bool? BitIsKhadamat { get; set; }
    public bool? BitIsArtesh { get; set; }
    /// <summary>
    /// Non-nullable, unlike the other flags, so it always has a value and defaults to false.
    /// </summary>
    public bool BitSex { get; set; }
    public int? IntDoctorId { get; set; }
    public short? SinTestId { get; set; }
    public short? SinRelatedTest { get; set; }
    public string? VchResult { get; set; }
    public string? ChrStatus { get; set; }
    public string? VchLoincCode { get; set; }
    public string? VchTestCode3 { get; set; }
    public string? VchShortName { get; set; }
    public string? VchUnitDesc { get; set; }
    public float? FltFromNorm { get; set; }
    public float? FltToNorm { get; set; }
    public string? VchRangeDesc { get; set; }
    public string? VchDoctorName { get; set; }
    public string? VchDoctorCode { get; set; }
    public string? LabDoctorCode { get; set; }
    public string? VchSpecDesc { get; set; }
    public string? VchSpecCode { get; set; }

    /// <summary>
    /// Trims ChrReceptId and returns "" when it is null. For example, "  1234 " becomes "1234", and
    /// a missing ID gives "".
    /// </summary>
    public string ReceptionId => ChrReceptId?.Trim() ?? "";
}
