/*
 * Holds four nullable double amounts for a claim or claim line: basic insurance, patient, other
 * and total cost, each stored as set.
 */
namespace Zenbetix.DataModels.Prescription {
    
    
    public class CommitterClaimCostVO {
        
        private System.Nullable<double> basicInsCostField;
        
        private System.Nullable<double> patientCostField;
        
        private System.Nullable<double> otherCostField;
        
        /// <summary>
        /// TotalCost is not computed from the other three. For example, setting BasicInsCost to 70
        /// and PatientCost to 30 leaves TotalCost null until a caller sets it to 100. Because the
        /// amounts are doubles, sums made by callers may carry binary rounding error.
        /// </summary>
        private System.Nullable<double> totalCostField;
        
        public System.Nullable<double> BasicInsCost {
            get {
                return this.basicInsCostField;
            }
            set {
                this.basicInsCostField = value;
            }
        }
        
        public System.Nullable<double> PatientCost {
            get {
                return this.patientCostField;
            }
            set {
                this.patientCostField = value;
            }
        }
        
        public System.Nullable<double> OtherCost {
            get {
                return this.otherCostField;
            }
            set {
                this.otherCostField = value;
            }
        }
        
        public System.Nullable<double> TotalCost {
            get {
                return this.totalCostField;
            }
            set {
                this.totalCostField = value;
            }
        }
    }
}
