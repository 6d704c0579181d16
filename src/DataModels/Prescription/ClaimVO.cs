/*
 * Gathers the data for one claim: service type, identifiers, the prescriber, technician and
 * referrer, the list of claim lines, a claim-level cost, a discount, a note and Diff. Every public
 * property is a bare get/set over its own backing field, with no validation and nothing derived
 * from other fields. DispensedServicePrescriptionsCompositionVO creates one of these by default.
 * The Items list itself stays null until a caller assigns one.
 */
namespace Zenbetix.DataModels.Prescription {
    
    
    public class ClaimVO {
        
        private DO_CODED_TEXT _serviceTypeField;
        
        private DO_IDENTIFIER _medicalRecordNumberField;
        
        private DO_DATE_TIME admissionDateField;
        
        private HealthcareProviderVO prescriberField;
        
        private DO_IDENTIFIER technicianField;
        
        private HealthcareProviderVO referrerField;
        
        private System.Collections.Generic.List<DiagnosisVO> diagnosisField;
        
        /// <summary>
        /// The list starts null, so a caller must assign a list to Items before calling Add on it,
        /// or a NullReferenceException is thrown.
        /// </summary>
        private System.Collections.Generic.List<ClaimItemVO> itemsField;
        
        /// <summary>
        /// This claim-level cost is stored separately from the CommiterCost on each ClaimItemVO.
        /// Nothing here sums the lines into it or checks that the two agree.
        /// </summary>
        private CommitterClaimCostVO committerCostField;
        
        /// <summary>
        /// Discount and Diff are nullable ints, so they cannot hold fractional amounts, even though
        /// the amounts in CommitterClaimCostVO are doubles.
        /// </summary>
        private System.Nullable<int> discountField;
        
        private string noteField;
        
        private System.Nullable<int> diffField;
        
        private DO_IDENTIFIER ePrescriptionIDField;
        
        public DO_CODED_TEXT ServiceType {
            get {
                return this._serviceTypeField;
            }
            set {
                this._serviceTypeField = value;
            }
        }
        
        public DO_IDENTIFIER MedicalRecordNumber {
            get {
                return this._medicalRecordNumberField;
            }
            set {
                this._medicalRecordNumberField = value;
            }
        }
        
        public HealthcareProviderVO Prescriber {
            get {
                return this.prescriberField;
            }
            set {
                this.prescriberField = value;
            }
        }
        
        public DO_IDENTIFIER Technician {
            get {
                return this.technicianField;
            }
            set {
                this.technicianField = value;
            }
        }

        public HealthcareProviderVO Referrer {
            get {
                return this.referrerField;
            }
            set {
                this.referrerField = value;
            }
        }
        
        public System.Collections.Generic.List<ClaimItemVO> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        public CommitterClaimCostVO CommitterCost {
            get {
                return this.committerCostField;
            }
            set {
                this.committerCostField = value;
            }
        }
        
        public System.Nullable<int> Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        public System.Nullable<int> Diff {
            get {
                return this.diffField;
            }
            set {
                this.diffField = value;
            }
        }
        
        /// <summary>
        /// The property name starts with a lowercase e and must be referenced exactly as
        /// ePrescriptionID.
        /// </summary>
        public DO_IDENTIFIER ePrescriptionID {
            get {
                return this.ePrescriptionIDField;
            }
            set {
                this.ePrescriptionIDField = value;
            }
        }
    }
}
