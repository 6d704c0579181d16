/*
 * Specializes EHRMessageVO for a DispensedPrescriptionsCompositionVO payload, the same payload
 * type as DispensedPrescriptionMessageVO, and adds no members.
 */
using Zenbetix.Models.OpenEHRBaseClasses;

namespace Zenbetix.DataModels.Prescription {
    public class DispensedServicePrescriptionMessageVO : EHRMessageVO<DispensedPrescriptionsCompositionVO> {
        public DispensedServicePrescriptionMessageVO() : base() {
        }
    }
}
