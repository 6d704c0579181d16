/*
 * Specializes EHRMessageVO for a DispensedServicePrescriptionsCompositionVO payload, which carries
 * a ClaimVO, and adds no members of its own.
 */
using Zenbetix.Models.OpenEHRBaseClasses;

namespace Zenbetix.DataModels.Prescription {
    public class DispensedPrescriptionsMessageVO : EHRMessageVO<DispensedServicePrescriptionsCompositionVO> {
        public DispensedPrescriptionsMessageVO() : base() {
        }
    }
}
