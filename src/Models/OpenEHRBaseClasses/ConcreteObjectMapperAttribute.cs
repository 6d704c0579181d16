namespace Zenbetix.Models.OpenEHRBaseClasses
{
    using System;

    /// <summary>
    /// Marks a property whose concrete type is chosen at run time from a code held in another
    /// property of the same object.
    /// </summary>
    public class ConcreteObjectMapperAttribute : Attribute
    {
        /// <param name="propertyNameContainsConcreteCoding">نام یک ویژگی</param>
        /// <param name="concreteMapperType">مپی که نوع کانگریت را مشخص می کند</param>
        public ConcreteObjectMapperAttribute(string propertyNameContainsConcreteCoding, Type concreteMapperType)
        {
            // The name is stored as given; nothing here checks that a property with that name
            // exists.
            this.PropertyNameContainsConcreteCoding = propertyNameContainsConcreteCoding;
            // Expected to be a type with coded-text-to-type mappings, such as the
            // IConcreteTypeMapper classes; the constructor does not check it.
            this.ConcreteMapperType = concreteMapperType;
        }

        /// <summary>
        /// نام ویژگی حاوی کدهای ماهیت کد برای تعیین نوع کانگریت
        /// </summary>
        public string PropertyNameContainsConcreteCoding { 
            get;
            set;
        }

        /// <summary>
        /// نوع مپی که کدهای ماهیت و نوع کانگریت را به هم مرتبط می کند
        /// </summary>
        public Type ConcreteMapperType
        {
            get;
            set;
        }
    }
}
