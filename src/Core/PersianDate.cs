using System;
using System.Globalization;

namespace Zenbetix.Core;

/// <summary>
/// A day of the Persian (solar hijri) calendar. ToString gives yyyy/MM/dd, the form the laboratory
/// database keeps its dates in.
/// </summary>
internal readonly struct PersianDate
{
    private static readonly PersianCalendar Calendar = new();

    public PersianDate(int year, int month, int day)
    {
        // The calendar refuses a day that does not exist, such as 1403/12/31.
        Calendar.ToDateTime(year, month, day, 0, 0, 0, 0);
        Year = year;
        Month = month;
        Day = day;
    }

    public int Year { get; }
    public int Month { get; }
    public int Day { get; }

    public static PersianDate Today => FromDateTime(DateTime.Today);

    public static PersianDate FromDateTime(DateTime value) =>
        new(Calendar.GetYear(value), Calendar.GetMonth(value), Calendar.GetDayOfMonth(value));

    public DateTime ToDateTime() => Calendar.ToDateTime(Year, Month, Day, 0, 0, 0, 0);

    public PersianDate AddDays(int days) => FromDateTime(ToDateTime().AddDays(days));

    public override string ToString() =>
        string.Format(CultureInfo.InvariantCulture, "{0:0000}/{1:00}/{2:00}", Year, Month, Day);

    public string ToCompactString() =>
        string.Format(CultureInfo.InvariantCulture, "{0:0000}{1:00}{2:00}", Year, Month, Day);
}
