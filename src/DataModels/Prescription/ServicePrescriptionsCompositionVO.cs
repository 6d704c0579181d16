/*
 * Holds a service prescription composition. It takes the admission and insurance data from its
 * base, adds diagnoses and the service prescriptions, and is the payload of
 * ServicePrescriptionsMessageVO.
 */
namespace Zenbetix.DataModels.Prescription
{
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Unlike the medication composition it carries no serialization attributes, so the
    /// serializer's defaults decide how it is written.
    /// </summary>
    public class ServicePrescriptionsCompositionVO : PrescriptionCommonCompositionDataModel {
        
        private List<DiagnosisVO> diagnosisField;
        
        private ServicePrescriptionsVO servicePrescriptionsField;
        
        public List<DiagnosisVO> Diagnosis {
            get {
                return this.diagnosisField;
            }
            set {
                this.diagnosisField = value;
            }
        }
        
        public ServicePrescriptionsVO ServicePrescriptions {
            get {
                return this.servicePrescriptionsField;
            }
            set {
                this.servicePrescriptionsField = value;
            }
        }
    }
}
