/*
 * Checks a ten-digit code against its weighted mod-11 check digit, and treats a blank value as
 * valid.
 */
using System.Linq;

namespace Zenbetix.Infrastructure;

internal static class NationalCodeValidator
{
    public static bool IsNationalCode(this string? nationalCode)
    {
        if (string.IsNullOrWhiteSpace(nationalCode)) return true;
        // Short input is zero-padded, so "123" becomes "0000000123". Longer input fails the length
        // test.
        nationalCode = nationalCode.Trim().PadLeft(10, '0');
        if (nationalCode.Length != 10 || !nationalCode.All(char.IsDigit)) return false;

        string[] invalidCodes =
        [
            "1111111111", "2222222222", "3333333333", "4444444444", "5555555555",
            "6666666666", "7777777777", "8888888888", "9999999999"
        ];
        if (invalidCodes.Contains(nationalCode)) return false;

        var sum = 0;
        // The first nine digits are weighted 10 down to 2.
        for (var index = 0; index < 9; index++)
            sum += (nationalCode[index] - '0') * (10 - index);

        var remainder = sum % 11;
        var check = nationalCode[9] - '0';
        // For example, remainder 2 requires a check digit of 9.
        return remainder < 2 ? check == remainder : check == 11 - remainder;
    }
}
