namespace Zenbetix.Models.OpenEHRBaseClasses
{
    public class EHRCompositionDetailVO
    {
        /// <summary>
        /// میشه یا شماره پذیرش بیمار، یا شماره سجلی بیمار یا شماره خودکار سازمان
        /// </summary>
        public virtual string Id { get; set; }


        /// <summary>
        /// اطلاعات بیمار
        /// شامل نام، نام خانوادگی، ن0م پزدر، نوع شناسه
        /// </summary>
        public DO_IDENTIFIER SubserviceInfo { get; set; }

        /// <summary>
        /// با توجه به نوع گزارش این شیء تغییر می‌کند
        /// </summary>
        public object Composition { get; set; }
    }   
}
