namespace Zenbetix.Models.OpenEHRBaseClasses
{
    public class EHRMessageHeaderVO
    {
    }
}
