namespace Zenbetix
{
    /// <summary>
    /// A coded value: its code, its display value and the terminology the code belongs to.
    /// </summary>
    public class DO_CODED_TEXT
    {
        public DO_CODED_TEXT(string code, string value, string terminology)
        {
            Code = code;
            Value = value;
            Terminology = terminology;
        }

        public string Code { get; set; }

        public string Value { get; set; }

        public string Terminology { get; set; }
    }

    public class DO_QUANTITY
    {
    }

    public class DO_CODEABLE_CONCEPT
    {
    }

    public class DO_DATE_TIME
    {
    }

    public class DO_DATE
    {
    }

    public class DO_TIME
    {
    }

    public class DO_IDENTIFIER
    {
    }

    public class DO_ORDINAL
    {
    }

    public class DO_PROPORTION
    {
    }

    public class DO_INTERVALINT
    {
    }
}
