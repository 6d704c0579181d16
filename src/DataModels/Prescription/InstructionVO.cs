/*
 * Describes how a claim item is to be given: a priority, a dose and its unit, a frequency, a
 * method and an as-needed code, all as plain settable properties with no checks.
 */
namespace Zenbetix.DataModels.Prescription {
    
    
    public class InstructionVO {
        
        /// <summary>
        /// Priority and Dosage are nullable ints with no range check, so zero, negative values and
        /// null stay distinct. Dosage holds whole numbers only, so a value such as 0.5 cannot be
        /// stored in it.
        /// </summary>
        private System.Nullable<int> priorityField;
        
        /// <summary>
        /// AsNeeded is a coded value rather than a bool, so its meaning comes from the code it
        /// holds; null means no code was given.
        /// </summary>
        private DO_CODED_TEXT asNeededField;
        
        private System.Nullable<int> dosageField;
        
        private DO_CODED_TEXT dosageUnitField;
        
        private DO_CODED_TEXT frequencyField;
        
        private DO_CODED_TEXT methodField;
        
        public System.Nullable<int> Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public DO_CODED_TEXT AsNeeded {
            get {
                return this.asNeededField;
            }
            set {
                this.asNeededField = value;
            }
        }
        
        public System.Nullable<int> Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
            }
        }
        
        public DO_CODED_TEXT DosageUnit {
            get {
                return this.dosageUnitField;
            }
            set {
                this.dosageUnitField = value;
            }
        }
        
        public DO_CODED_TEXT Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        public DO_CODED_TEXT Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
    }
}
