/*
 * Extends PrescriptionCommonCompositionDataModel with a list of diagnoses and a ClaimVO describing
 * the dispensed services.
 */
using System.Collections.Generic;

namespace Zenbetix.DataModels.Prescription {
    
    
    public class DispensedServicePrescriptionsCompositionVO : PrescriptionCommonCompositionDataModel {
        


        /// <summary>
        /// Diagnosis starts null, unlike the claim below, so it must be assigned before items are
        /// added to it.
        /// </summary>
        private List<DiagnosisVO> diagnosisField;

        public List<DiagnosisVO> Diagnosis {
            get {
                return this.diagnosisField;
            }
            set {
                this.diagnosisField = value;
            }
        }

        /// <summary>
        /// The claim is created along with the object, so DispensedServicePrescriptions is non-null
        /// unless a caller sets it to null. The claim's own Items list is still null.
        /// </summary>
        private ClaimVO dispensedPrescriptionsField = new ClaimVO();

        public ClaimVO DispensedServicePrescriptions {
            get {
                return this.dispensedPrescriptionsField;
            }
            set {
                this.dispensedPrescriptionsField = value;
            }
        }
    }
}
