/*
 * Describes one claim line: the coded item and reason code, a count and batch number, a body site,
 * providers, start and end times, an instruction and a cost record. All of them are plain settable
 * properties with no checks on what is stored.
 */
namespace Zenbetix.Models.OpenEHRBaseClasses
{
    using Zenbetix.DataModels.Prescription;

    public class ClaimItemVO
    {
        /// <summary>
        /// Nullable, so an absent batch number is kept apart from zero.
        /// </summary>
        private int? batchNumberField;

        private AnatomicalLocationVO bodySiteField;

        private DO_CODED_TEXT itemField;

        /// <summary>
        /// Null means no count was given; nothing here rejects zero or negative values.
        /// </summary>
        private int? countField;

        private int? parentIdxField;

        /// <summary>
        /// Being an array, its length is fixed once assigned, and it stays null when no provider is
        /// set.
        /// </summary>
        private ProviderInfoVO[] providerField;

        /// <summary>
        /// Start and end are set separately, and nothing here checks that the end comes after the
        /// start.
        /// </summary>
        private DO_DATE_TIME startDateField;

        private DO_DATE_TIME endDateField;

        private InstructionVO instructionField;

        private DO_CODED_TEXT reasonCodeField;

        /// <summary>
        /// Kept as a free string with no format check.
        /// </summary>
        private string pkidField;

        private CommitterClaimCostVO commiterCostField;
        
        public int? BatchNumber {
            get { return this.batchNumberField; }
            set { this.batchNumberField = value; }
        }
        
        public AnatomicalLocationVO BodySite {
            get { return this.bodySiteField; }
            set { this.bodySiteField = value; }
        }
        
        public DO_CODED_TEXT Item {
            get { return this.itemField; }
            set { this.itemField = value; }
        }
        
        public int? Count {
            get { return this.countField; }
            set { this.countField = value; }
        }
        
        public int? ParentIdx {
            get { return this.parentIdxField; }
            set { this.parentIdxField = value; }
        }
        
        public ProviderInfoVO[] Provider {
            get { return this.providerField; }
            set { this.providerField = value; }
        }
        
        public DO_DATE_TIME StartDate {
            get { return this.startDateField; }
            set { this.startDateField = value; }
        }
        
        public DO_DATE_TIME EndDate {
            get { return this.endDateField; }
            set { this.endDateField = value; }
        }
        
        public InstructionVO Instruction {
            get { return this.instructionField; }
            set { this.instructionField = value; }
        }
        
        public DO_CODED_TEXT ReasonCode {
            get { return this.reasonCodeField; }
            set { this.reasonCodeField = value; }
        }
        
        public string Pkid {
            get { return this.pkidField; }
            set { this.pkidField = value; }
        }
        
        public CommitterClaimCostVO CommiterCost {
            get { return this.commiterCostField; }
            set { this.commiterCostField = value; }
        }
    }
}
