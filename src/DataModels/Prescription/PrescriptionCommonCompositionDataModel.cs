/*
 * Base type for both prescription compositions. It adds an admission and a list of insurance
 * entries on top of EHRCommonCompositionDataModel.
 */
namespace Zenbetix.DataModels.Prescription
{
    using Zenbetix.Models.OpenEHRBaseClasses;
    using System.Collections.Generic;

    public class PrescriptionCommonCompositionDataModel: EHRCommonCompositionDataModel
    {
        private AdmissionVO admissionField;

        /// <summary>
        /// Stays null until assigned, and the setter keeps the caller's list reference as it is.
        /// </summary>
        private List<InsuranceVO> insuranceField;

        private DO_IDENTIFIER ePrescriptionIDField;
        
        public AdmissionVO Admission {
            get {
                return this.admissionField;
            }
            set {
                this.admissionField = value;
            }
        }
        
        public List<InsuranceVO> Insurance {
            get {
                return this.insuranceField;
            }
            set {
                this.insuranceField = value;
            }
        }
    }

}
