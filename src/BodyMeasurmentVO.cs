/*
 * Holds one body measurement as a mutable object whose public properties each read and write their
 * own private field, so callers fill it in after construction.
 */
namespace Zenbetix
{
    public class BodyMeasurmentVO
    {
        private DO_CODED_TEXT _bodySegment;
        private string _lankMarks;
        private DO_CODED_TEXT _laterality;
        private DO_QUANTITY _value;
        private string _comment;
        private DO_CODED_TEXT _bodyPosition;
        private string _measuringDevice;
        private DO_CODED_TEXT _measurementType;

        /// <summary>
        /// Every setter stores the given value as is, null included, with no validation across the
        /// properties.
        /// </summary>
        public DO_CODED_TEXT BodySegment { get => _bodySegment; set => _bodySegment = value; }
        public string LankMarks { get => _lankMarks; set => _lankMarks = value; }
        public DO_CODED_TEXT Laterality { get => _laterality; set => _laterality = value; }
        public DO_QUANTITY Value { get => _value; set => _value = value; }
        public string Comment { get => _comment; set => _comment = value; }
        public DO_CODED_TEXT BodyPosition { get => _bodyPosition; set => _bodyPosition = value; }
        public string MeasuringDevice { get => _measuringDevice; set => _measuringDevice = value; }
        public DO_CODED_TEXT MeasurementType { get => _measurementType; set => _measurementType = value; }

        /// <summary>
        /// Assigns nothing, so the three string fields stay null until set and readers must handle
        /// unset values.
        /// </summary>
        public BodyMeasurmentVO()
        {

        }
    }
}
