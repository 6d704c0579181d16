namespace Zenbetix.Models.OpenEHRBaseClasses
{
    using System.Collections.Generic;

    /// <summary>
    /// Maps coded values to the concrete type that holds each one.
    /// </summary>
    public interface IConcreteTypeMapper
    {
        List<KeyValuePair<DO_CODED_TEXT, System.Type>> TypeMappings { get; }
    }
}
