/*
 * Empty common base type for composition data models, with no members.
 */
namespace Zenbetix.Models.OpenEHRBaseClasses
{
    public class EHRCommonCompositionDataModel
    {
    }

}
