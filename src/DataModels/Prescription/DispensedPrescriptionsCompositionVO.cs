/*
 * Extends PrescriptionCommonCompositionDataModel with one DispensedPrescriptionsVO property, which
 * starts null and is stored and returned as given.
 */
namespace Zenbetix.DataModels.Prescription {
    
    
    public class DispensedPrescriptionsCompositionVO : PrescriptionCommonCompositionDataModel {
        
        private DispensedPrescriptionsVO dispensedPrescriptionsField;
        


        public DispensedPrescriptionsVO DispensedPrescriptions {
            get {
                return this.dispensedPrescriptionsField;
            }
            set {
                this.dispensedPrescriptionsField = value;
            }
        }
    }
}
