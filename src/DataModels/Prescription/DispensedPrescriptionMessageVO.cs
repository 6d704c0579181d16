/*
 * Specializes EHRMessageVO for a DispensedPrescriptionsCompositionVO payload and adds no members;
 * the constructor only calls the base one.
 */
using Zenbetix.Models.OpenEHRBaseClasses;

namespace Zenbetix.DataModels.Prescription {
    public class DispensedPrescriptionMessageVO : EHRMessageVO<DispensedPrescriptionsCompositionVO> {
        public DispensedPrescriptionMessageVO() : base() {
        }
    }
}
