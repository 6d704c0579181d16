using System;
using System.Linq;
using Newtonsoft.Json;
using Zenbetix.Core;
using Zenbetix.Infrastructure;

namespace Zenbetix.Application;

/// <summary>
/// Builds the admission and the lab-result JSON of one reception from its rows. The reception's
/// own fields are read from its first row; the lab result carries one test per row.
/// </summary>
internal sealed class ZenbetixPayloadMapper
{
    public string MapAdmission(IGrouping<string, LabReceptionRow> reception, AppSettings settings)
    {
        var row = reception.First();
        return JsonConvert.SerializeObject(new
        {
            Center = MapCenter(settings),
            Patient = MapPatient(row, settings),
            Insurance = new
            {
                InsuranceId = row.TinInsurId,
                IsTamin = row.BitIsTamin ?? false,
                IsKhadamat = row.BitIsKhadamat ?? false,
                IsArtesh = row.BitIsArtesh ?? false,
                IssuerHid = row.VchIssuerHid?.Trim() ?? "",
                TrackingCode = row.VchTrackingCode?.Trim() ?? ""
            },
            Doctor = new
            {
                Name = LegacyCrypto.DecryptText(row.VchDoctorName ?? ""),
                Code = row.VchDoctorCode?.Trim() ?? "",
                SpecialityCode = row.VchSpecCode?.Trim() ?? "",
                Speciality = row.VchSpecDesc?.Trim() ?? "",
                LabDoctorCode = row.LabDoctorCode?.Trim() ?? ""
            },
            Admission = new
            {
                ReceptionId = reception.Key,
                Date = row.ChrReceptDate?.Trim() ?? "",
                Time = row.ChrReceptTime?.Trim() ?? "",
                Reason = new DO_CODED_TEXT(ZenbetixDefaults.ReasonCode, ZenbetixDefaults.ReasonValue, ZenbetixDefaults.ReasonTerminology),
                AdmissionType = new DO_CODED_TEXT(ZenbetixDefaults.AdmissionTypeCode, ZenbetixDefaults.AdmissionTypeValue, ZenbetixDefaults.AdmissionTypeTerminology),
                WardType = new DO_CODED_TEXT(ZenbetixDefaults.WardTypeCode, ZenbetixDefaults.WardTypeValue, ZenbetixDefaults.WardTypeTerminology),
                Bed = ZenbetixDefaults.DefaultBed,
                Room = ZenbetixDefaults.DefaultRoom
            }
        });
    }

    public string MapLabResult(IGrouping<string, LabReceptionRow> reception, AppSettings settings, AdmissionIdentifiers admission)
    {
        var row = reception.First();
        return JsonConvert.SerializeObject(new
        {
            Center = MapCenter(settings),
            Admission = new
            {
                CompositionUID = admission.CompositionUid,
                MessageUID = admission.MessageUid,
                PatientUID = admission.PatientUid,
                ReceptionId = reception.Key,
                Date = row.ChrReceptDate?.Trim() ?? "",
                Time = row.ChrReceptTime?.Trim() ?? ""
            },
            Patient = MapPatient(row, settings),
            Category = new { Code = ZenbetixDefaults.LabCategoryCode, Value = ZenbetixDefaults.LabCategoryValue },
            Status = new DO_CODED_TEXT(ZenbetixDefaults.LabResultStatusCode, ZenbetixDefaults.LabResultStatusValue, ZenbetixDefaults.LabResultStatusTerminology),
            Tests = reception.Select(x => new
            {
                // A row without a LOINC code is sent by its third test code.
                Code = string.IsNullOrWhiteSpace(x.VchLoincCode) ? x.VchTestCode3?.Trim() : x.VchLoincCode!.Trim(),
                CodeSystem = string.IsNullOrWhiteSpace(x.VchLoincCode) ? "TestCode3" : "LOINC",
                Name = x.VchShortName?.Trim() ?? "",
                Result = x.VchResult?.Trim() ?? "",
                Unit = x.VchUnitDesc?.Trim() ?? "",
                FromNorm = x.FltFromNorm,
                ToNorm = x.FltToNorm,
                RangeDescription = x.VchRangeDesc?.Trim() ?? "",
                Status = x.ChrStatus?.Trim() ?? "",
                SaveDate = x.ChrSaveDate?.Trim() ?? ""
            }).ToList()
        });
    }

    private static object MapCenter(AppSettings settings) => new
    {
        settings.SiamId,
        settings.UniversityId,
        Pid = settings.IsGovernmentalCenter ? settings.Pid : "",
        ZenbetixDefaults.SystemId,
        ZenbetixDefaults.LocalId,
        ZenbetixDefaults.CommitterMedId,
        ZenbetixDefaults.EmsId,
        ZenbetixDefaults.InstituteId
    };

    private static object MapPatient(LabReceptionRow row, AppSettings settings)
    {
        // The patient is identified by national code or by booklet number, as the settings say.
        var byBooklet = settings.NationalCodeSource == "BookNum";
        var nationalCode = byBooklet ? "" : LegacyCrypto.DecryptId(row.VchNic ?? "");
        if (!nationalCode.IsNationalCode())
            throw new InvalidOperationException($"کد ملی {nationalCode} معتبر نیست.");
        return new
        {
            NationalCode = nationalCode,
            BookletNumber = byBooklet ? LegacyCrypto.DecryptId(row.VchBookNum ?? "") : "",
            FirstName = LegacyCrypto.DecryptText(row.VchFname1 ?? ""),
            LastName = LegacyCrypto.DecryptText(row.VchLname1 ?? ""),
            Sex = row.BitSex ? "Male" : "Female",
            BirthDate = row.ChrBirthDate?.Trim() ?? "",
            Phone = row.VchAddTel1?.Trim() ?? "",
            CellPhone = row.VchCellPhone1?.Trim() ?? ""
        };
    }
}
