/*
 * Holds one line of a claim as plain mutable properties, each a get/set pair over a private
 * backing field with no checks, conversion or defaults. ClaimVO keeps a list of these in its Items
 * property, and each line can carry its own CommitterClaimCostVO alongside the one on the claim
 * itself. BatchNumber, Count and ParentIdx are nullable ints, so a line can leave those numbers
 * unset, which is distinct from zero.
 */
namespace Zenbetix.DataModels.Prescription {
    
    
    public class ClaimItemVO {
        
        /// <summary>
        /// Null, not zero, marks a batch number that was never given, so readers should check
        /// HasValue before using Value.
        /// </summary>
        private System.Nullable<int> batchNumberField;
        
        private AnatomicalLocationVO bodySiteField;
        
        private DO_CODED_TEXT itemField;
        
        private System.Nullable<int> countField;
        
        private System.Nullable<int> parentIdxField;
        
        /// <summary>
        /// Provider is an array rather than a list, so its length is fixed once assigned. The
        /// getter returns the same array instance, so element changes made through it are seen by
        /// this item.
        /// </summary>
        private ProviderInfoVO[] providerField;
        
        private DO_DATE_TIME startDateField;
        
        private DO_DATE_TIME endDateField;
        
        private InstructionVO instructionField;
        
        private DO_CODED_TEXT reasonCodeField;
        
        /// <summary>
        /// Pkid is kept as a string and is not parsed or checked here, so a null or empty value is
        /// stored as given.
        /// </summary>
        private string pkidField;
        
        /// <summary>
        /// The property is spelled CommiterCost, with one t, while ClaimVO uses CommitterCost, so
        /// code that maps by member name must use each spelling as it stands.
        /// </summary>
        private CommitterClaimCostVO commiterCostField;
        
        public System.Nullable<int> BatchNumber {
            get {
                return this.batchNumberField;
            }
            set {
                this.batchNumberField = value;
            }
        }
        
        public AnatomicalLocationVO BodySite {
            get {
                return this.bodySiteField;
            }
            set {
                this.bodySiteField = value;
            }
        }
        
        public DO_CODED_TEXT Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public System.Nullable<int> Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        /// <summary>
        /// ParentIdx has no range check, so negative or out-of-range values are stored unchanged.
        /// </summary>
        public System.Nullable<int> ParentIdx {
            get {
                return this.parentIdxField;
            }
            set {
                this.parentIdxField = value;
            }
        }
        
        public ProviderInfoVO[] Provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
            }
        }
        
        public DO_DATE_TIME StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public DO_DATE_TIME EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public InstructionVO Instruction {
            get {
                return this.instructionField;
            }
            set {
                this.instructionField = value;
            }
        }
        
        public DO_CODED_TEXT ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        public string Pkid {
            get {
                return this.pkidField;
            }
            set {
                this.pkidField = value;
            }
        }
        
        public CommitterClaimCostVO CommiterCost {
            get {
                return this.commiterCostField;
            }
            set {
                this.commiterCostField = value;
            }
        }
    }
}
