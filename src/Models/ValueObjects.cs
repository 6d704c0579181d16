namespace Zenbetix
{
    public class PhysicalExamVO
    {
        public virtual DO_CODED_TEXT PhysicalExamType { get; set; }
    }

    public class PulseVO : PhysicalExamVO
    {
    }

    public class GeneralAssessmentVO : PhysicalExamVO
    {
    }

    public class PulseOximetryVO : PhysicalExamVO
    {
    }

    public class Height_WeightVO : PhysicalExamVO
    {
    }

    public class Waist_HipVO : PhysicalExamVO
    {
    }

    public class VitalSignsVO : PhysicalExamVO
    {
    }

    public class BloodPressureVO : PhysicalExamVO
    {
    }

    public class AnatomicalLocationVO
    {
    }

    public class ProviderInfoVO
    {
    }

    public class HealthcareProviderVO
    {
    }

    public class DiagnosisVO
    {
    }

    public class AdmissionVO
    {
    }

    public class InsuranceVO
    {
    }

    public class CostDetailsVO
    {
    }

    public class MedicationDispensedVO
    {
    }

    public class MedicationPrescriptionsVO
    {
    }

    public class ServicePrescriptionsVO
    {
    }
}
