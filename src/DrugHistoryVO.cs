using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Zenbetix
{
    /// <summary>
    /// This is a plain holder with no validation. Every setter stores what it is given, including
    /// null, and every reference member stays null until it is set.
    /// </summary>
    public class DrugHistoryVO
    {
        private DO_CODED_TEXT medicationField;
        private DO_CODED_TEXT routeofadministrationField;
        private DO_CODEABLE_CONCEPT _reasonCode;
        private DO_CODEABLE_CONCEPT _dosage;
        private DO_CODEABLE_CONCEPT _frequency;
        /// <summary>
        /// This may be null or empty. No length or content limit is applied here.
        /// </summary>
        private string _description;
        /// <summary>
        /// The two dates are never compared, so CessationOfUse can hold a value earlier than
        /// OnsetOfUse.
        /// </summary>
        private DO_DATE_TIME _onsetOfUse;
        private DO_DATE_TIME _cessationOfUse;
        /// <summary>
        /// Both flags default to false, so an entry whose flags are never set reads as never used
        /// and not in current use.
        /// </summary>
        private bool _everUsed;
        /// <summary>
        /// Nothing here keeps this in step with EverUsed. A caller may set CurrentUse to true while
        /// EverUsed stays false, so neither flag should be inferred from the other.
        /// </summary>
        private bool _currentUse;

        /// <summary>
        /// The medication being used
        /// </summary>
        public DO_CODED_TEXT Medication
        {
            get
            {
                return this.medicationField;
            }
            set
            {
                this.medicationField = value;
            }
        }
    
        /// <summary>
        /// Route of adminstration (eg intramuscular)
        /// </summary>
        public DO_CODED_TEXT Routeofadministration
        {
            get
            {
                return this.routeofadministrationField;
            }
            set
            {
                this.routeofadministrationField = value;
            }
        }

        /// <summary>
        /// Information about why the medication was initiated or used (e.g. for hypertension, for pain, etc.)
        /// </summary>
        public DO_CODEABLE_CONCEPT ReasonCode
        {
            get
            {
                return this._reasonCode;
            }
            set
            {
                this._reasonCode = value;
            }
        }

        /// <summary>
        /// Information about how the medication is/was taken or administered
        /// </summary>
        public DO_CODEABLE_CONCEPT Dosage
        {
            get
            {
                return this._dosage;
            }
            set
            {
                this._dosage = value;
            }
        }

        /// <summary>
        /// Frequency of MedicationStatement's use (e.g. frequency = "1/D" | "1/W" | "1/M"; 
        /// meaning once a day, once a week, or once a month respectively)
        /// </summary>
        public DO_CODEABLE_CONCEPT Frequency
        {
            get
            {
                return this._frequency;
            }
            set
            {
                this._frequency = value;
            }
        }

        /// <summary>
        /// More information about any medication issues
        /// </summary>
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        /// <summary>
        /// The date (or best known date) when the medication was first taken
        /// </summary>
        public DO_DATE_TIME OnsetOfUse
        {
            get
            {
                return this._onsetOfUse;
            }
            set
            {
                this._onsetOfUse = value;
            }
        }

        /// <summary>
        /// The date (actual or best estimated) when the medication was stopped
        /// </summary>
        public DO_DATE_TIME CessationOfUse
        {
            get
            {
                return this._cessationOfUse;
            }
            set
            {
                this._cessationOfUse = value;
            }
        }

        /// <summary>
        /// Whether the medication has ever been used by the patient even if not being used currently 
        /// (e.g. if medication was stopped due to side effects)
        /// </summary>
        public bool EverUsed
        {
            get
            {
                return this._everUsed;
            }
            set
            {
                this._everUsed = value;
            }
        }

        /// <summary>
        /// Whether the medication is currently being used by the patient
        /// </summary>
        public bool CurrentUse
        {
            get
            {
                return this._currentUse;
            }
            set
            {
                this._currentUse = value;
            }
        }
    }
}
