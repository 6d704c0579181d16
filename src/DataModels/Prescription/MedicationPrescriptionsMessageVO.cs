/*
 * Binds the generic message envelope to medication prescription compositions.
 */
namespace Zenbetix.DataModels.Prescription
{
    using Zenbetix.Models.OpenEHRBaseClasses;

    public class MedicationPrescriptionsMessageVO: EHRMessageVO<MedicationPrescriptionsCompositionVO>
    {
    }

}
