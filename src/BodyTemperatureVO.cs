/*
 * Holds one body temperature reading from a physical exam as plain settable values: the measured
 * quantity, a text description, a coded measurement site, a device name and a list of coded
 * patient states. It adds no validation. The exam type it reports to its base class is fixed.
 */
using System.Collections.Generic;

namespace Zenbetix
{
    public class BodyTemperatureVO : PhysicalExamVO
    {
        private DO_QUANTITY _temperature;
        private string _description;
        private DO_CODED_TEXT _temperatureLocation;
        private string _temperatureDevice;
        /// <summary>
        /// The setter keeps the caller's list itself rather than a copy, so changes made through
        /// either reference show in both. It stays null until it is assigned.
        /// </summary>
        private List<DO_CODEABLE_CONCEPT> _patientState;

        public DO_QUANTITY Temperature
        {
            get
            {
                return _temperature;
            }

            set
            {
                _temperature = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        public DO_CODED_TEXT TemperatureLocation
        {
            get
            {
                return _temperatureLocation;
            }

            set
            {
                _temperatureLocation = value;
            }
        }

        public string TemperatureDevice
        {
            get
            {
                return _temperatureDevice;
            }

            set
            {
                _temperatureDevice = value;
            }
        }

        public List<DO_CODEABLE_CONCEPT> PatientState
        {
            get
            {
                return _patientState;
            }

            set
            {
                _patientState = value;
            }
        }

        /// <summary>
        /// Each read returns a new DO_CODED_TEXT built from the same constant code, name and
        /// source. The empty setter discards any assigned value, so this type cannot be changed.
        /// </summary>
        public override DO_CODED_TEXT PhysicalExamType
        {
            get
            {
                return new DO_CODED_TEXT("18", "BodyTemperature", "thritaEHR.Datatypes");
            }

            set { }
        }
    }
}
