/*
 * Generic message made of the inherited header plus one TComposition payload.
 */
namespace Zenbetix.Models.OpenEHRBaseClasses
{
    public class EHRMessageVO<TComposition> : EHRMessageHeaderVO
    {
        public virtual TComposition Composition { get; set; }
    }

}
