/*
 * Pairs laboratory result value codes with the .NET type each result value should take, and
 * exposes the pairs as an IConcreteTypeMapper. ConcreteObjectMapperAttribute accepts a mapper type
 * of this kind.
 */
namespace Zenbetix.Models.OpenEHRBaseClasses
{
    using System.Collections.Generic;

    public class LaboratoryResultRowResultTypeMapper : IConcreteTypeMapper
    {
        /// <summary>
        /// Every instance returns the same static list, so any change made through one instance
        /// shows in all of them.
        /// </summary>
        public List<KeyValuePair<DO_CODED_TEXT, System.Type>> TypeMappings
        {
            get
            {
                return typeMappings;
            }
        }

        /// <summary>
        /// Uses a list of pairs rather than a dictionary, so lookups scan in order and duplicate
        /// codes are not refused. For example, code "5" (Count) maps to int? and code "3" to bool?,
        /// so missing values can be null.
        /// </summary>
        public static List<KeyValuePair<DO_CODED_TEXT, System.Type>> typeMappings = new List<KeyValuePair<DO_CODED_TEXT, System.Type>>()
                                          {
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("1","Ordinal","thritaEHR.Datatypes"),typeof(DO_ORDINAL)),
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("2","Proportion","thritaEHR.Datatypes"),typeof(DO_PROPORTION)),
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("3","Boolean","thritaEHR.Datatypes"),typeof(bool?)),
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("4","Coded_String","thritaEHR.Datatypes"),typeof(DO_CODED_TEXT)),
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("5","Count","thritaEHR.Datatypes"),typeof(int?)),
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("6","Quantity","thritaEHR.Datatypes"),typeof(DO_QUANTITY)),
                                              new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("7","Interval","thritaEHR.Datatypes"),typeof(DO_INTERVALINT))
                                          };
    }
}
