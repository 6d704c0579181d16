/*
 * Binds the generic message envelope to service prescription compositions.
 */
namespace Zenbetix.DataModels.Prescription
{
    using Zenbetix.Models.OpenEHRBaseClasses;

    public class ServicePrescriptionsMessageVO: EHRMessageVO<ServicePrescriptionsCompositionVO>
    {
    }

}
