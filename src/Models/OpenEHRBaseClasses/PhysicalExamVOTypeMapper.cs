/*
 * Pairs physical-exam codes with the VO type that holds each kind of observation. The pairs are
 * exposed through IConcreteTypeMapper in the same way as the laboratory result mapper.
 */
using System;
using System.Collections.Generic;

namespace Zenbetix.Models.OpenEHRBaseClasses
{
    public class PhysicalExamVOTypeMapper : IConcreteTypeMapper
    {
        /// <summary>
        /// Returns the shared static list, so all instances see the same entries and any change
        /// made to them.
        /// </summary>
        public List<KeyValuePair<DO_CODED_TEXT, System.Type>> TypeMappings
        {
            get
            {
                return typeMappings;
            }
        }

        /// <summary>
        /// Holds eight entries, codes "11" to "18", which all share the same third constructor
        /// argument; for example, "17" maps to BloodPressureVO. Because it is a list, lookups are
        /// linear and duplicate codes would not be refused.
        /// </summary>
        public static List<KeyValuePair<DO_CODED_TEXT, System.Type>> typeMappings =
            new List<KeyValuePair<DO_CODED_TEXT, System.Type>>()
            {
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("11", "Pulse", "thritaEHR.Datatypes"), typeof(PulseVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("12","GeneralAssessment","thritaEHR.Datatypes"),typeof(GeneralAssessmentVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("13","PulseOximetry","thritaEHR.Datatypes"),typeof(PulseOximetryVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("14","Height_Weight","thritaEHR.Datatypes"),typeof(Height_WeightVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("15","Waist_Hip","thritaEHR.Datatypes"),typeof(Waist_HipVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("16","VitalSigns","thritaEHR.Datatypes"),typeof(VitalSignsVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("17","BloodPressure","thritaEHR.Datatypes"),typeof(BloodPressureVO)),
                new KeyValuePair<DO_CODED_TEXT, System.Type>(new DO_CODED_TEXT("18","BodyTemperature","thritaEHR.Datatypes"),typeof(BodyTemperatureVO))
            };
    }
}
