/*
 * Builds a string from the Persian-calendar date shifted by addDays, so the same day always gives
 * the same output.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;

namespace Zenbetix.Infrastructure;

internal sealed class PasswordGenerationService
{
    private readonly PersianCalendar _persianCalendar = new();

    public string GeneratePassword(int addDays = 0)
    {
        var date = DateTime.Now.AddDays(addDays);
        var shamsi = $"{_persianCalendar.GetYear(date):0000}/{_persianCalendar.GetMonth(date):00}/{_persianCalendar.GetDayOfMonth(date):00}";
        // Takes month, day and two-digit year from "yyyy/MM/dd", so 1402/05/07 becomes "050702",
        // and converts that number to octal text.
        var octal = Conversion.Oct(Strings.Mid(shamsi, 6, 2) + Strings.Mid(shamsi, 9, 2) + Strings.Mid(shamsi, 3, 2));
        double asciiSum = 0;
        for (var index = 1; index <= Strings.Len(octal); index++)
            asciiSum += Strings.Asc(Strings.Mid(octal, index, 1));

        asciiSum = Conversion.Val(Strings.StrReverse(asciiSum.ToString(CultureInfo.CurrentCulture))) + 144567680;
        // The octal number plus the adjusted sum plus 8564 is reversed, converted by Hex, and
        // suffixed with a dot.
        return Conversion.Hex(Strings.StrReverse((double.Parse(octal, CultureInfo.CurrentCulture) + asciiSum + 8564).ToString(CultureInfo.CurrentCulture))) + ".";
    }
}
