/*
 * Records one dispensing event: its date and time, serial number and identifier, the prescribing
 * physicians and pharmacy technicians, the medications dispensed and the cost breakdown. Each
 * property is a plain get/set over its backing field, and no cost amount is derived from another.
 * This is the payload held by DispensedPrescriptionsCompositionVO.
 */
namespace Zenbetix.DataModels.Prescription {
    
    
    public class DispensedPrescriptionsVO {
        
        /// <summary>
        /// Costs and MedicationDispensed are arrays that start null, so code that reads them must
        /// handle null as well as zero length.
        /// </summary>
        private CostDetailsVO[] costsField;
        
        /// <summary>
        /// These amounts are DO_QUANTITY values rather than the nullable doubles used in
        /// CommitterClaimCostVO, so the two cost models do not share a type.
        /// </summary>
        private DO_QUANTITY insuranceCostField;
        
        private DO_QUANTITY patientCostField;
        
        /// <summary>
        /// Despite the plural names, PrescribingPhysicians and PharmacyTechnicians each hold a
        /// single ProviderInfoVO, unlike the Provider array on ClaimItemVO.
        /// </summary>
        private ProviderInfoVO prescribingPhysiciansField;
        
        private DO_QUANTITY pharmacyTechnicalCostField;
        
        /// <summary>
        /// TotalCost is not computed from InsuranceCost, PatientCost and PharmacyTechnicalCost.
        /// Whatever a caller sets is returned unchanged, even when it differs from their sum.
        /// </summary>
        private DO_QUANTITY totalCostField;
        
        private ProviderInfoVO pharmacyTechniciansField;
        
        /// <summary>
        /// Date and time of dispensing are kept in two separate fields, and either can be null on
        /// its own. A caller that needs one moment must combine DateDispense with TimeDispense
        /// itself.
        /// </summary>
        private DO_DATE dateDispenseField;
        
        private DO_TIME timeDispenseField;
        
        private string serialNumberField;
        
        private DO_IDENTIFIER ePrescriptionIDField;
        
        private MedicationDispensedVO[] medicationDispensedField;
        
        public CostDetailsVO[] Costs {
            get {
                return this.costsField;
            }
            set {
                this.costsField = value;
            }
        }
        
        public DO_QUANTITY InsuranceCost {
            get {
                return this.insuranceCostField;
            }
            set {
                this.insuranceCostField = value;
            }
        }
        
        public DO_QUANTITY PatientCost {
            get {
                return this.patientCostField;
            }
            set {
                this.patientCostField = value;
            }
        }
        
        public ProviderInfoVO PrescribingPhysicians {
            get {
                return this.prescribingPhysiciansField;
            }
            set {
                this.prescribingPhysiciansField = value;
            }
        }
        
        public DO_QUANTITY PharmacyTechnicalCost {
            get {
                return this.pharmacyTechnicalCostField;
            }
            set {
                this.pharmacyTechnicalCostField = value;
            }
        }
        
        public DO_QUANTITY TotalCost {
            get {
                return this.totalCostField;
            }
            set {
                this.totalCostField = value;
            }
        }
        
        public ProviderInfoVO PharmacyTechnicians {
            get {
                return this.pharmacyTechniciansField;
            }
            set {
                this.pharmacyTechniciansField = value;
            }
        }
        
        public DO_DATE DateDispense {
            get {
                return this.dateDispenseField;
            }
            set {
                this.dateDispenseField = value;
            }
        }
        
        public DO_TIME TimeDispense {
            get {
                return this.timeDispenseField;
            }
            set {
                this.timeDispenseField = value;
            }
        }
        
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public DO_IDENTIFIER ePrescriptionID {
            get {
                return this.ePrescriptionIDField;
            }
            set {
                this.ePrescriptionIDField = value;
            }
        }
        
        public MedicationDispensedVO[] MedicationDispensed {
            get {
                return this.medicationDispensedField;
            }
            set {
                this.medicationDispensedField = value;
            }
        }
    }
}
