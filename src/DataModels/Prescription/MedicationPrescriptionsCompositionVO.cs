/*
 * Holds a medication prescription composition. It takes the admission and insurance data from
 * PrescriptionCommonCompositionDataModel and adds a diagnosis list and the medication
 * prescriptions, and it is the payload type of MedicationPrescriptionsMessageVO.
 */
namespace Zenbetix.DataModels.Prescription
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// [JsonObject] makes Json.NET write the public properties, even where a resolver would honour
    /// [Serializable] and write the private fields instead.
    /// </summary>
    [System.SerializableAttribute()]
    [JsonObject]
    public class MedicationPrescriptionsCompositionVO : PrescriptionCommonCompositionDataModel {
        
        private List<DiagnosisVO> diagnosisField;
        
        private MedicationPrescriptionsVO medicationPrescriptionsField;
        
        public List<DiagnosisVO> Diagnosis {
            get {
                return this.diagnosisField;
            }
            set {
                this.diagnosisField = value;
            }
        }
        
        public MedicationPrescriptionsVO MedicationPrescriptions {
            get {
                return this.medicationPrescriptionsField;
            }
            set {
                this.medicationPrescriptionsField = value;
            }
        }
    }
}
