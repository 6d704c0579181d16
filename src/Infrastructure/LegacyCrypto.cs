/*
 * Decodes stored values with a reversible character-mixing scheme for text and a
 * letter-substitution scheme for identifiers. Both public entry points go through GetCrypted,
 * which switches the thread to the fa-IR culture for the call, restores the original culture
 * afterwards, and turns any exception into an empty string. Text is decoded word by word between
 * separator tokens. Identifiers keep their first six characters and transform only the last five.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.VisualBasic;

namespace Zenbetix.Infrastructure;

internal static class LegacyCrypto
{
    /// <summary>
    /// Joins the separately encoded words of a multi-word text, so an input equal to it decodes to
    /// an empty string.
    /// </summary>
    private const string SeparatorText = "XXOXX";
    /// <summary>
    /// Appended to every encoded word; on decrypt, a value without it is returned unchanged.
    /// </summary>
    private const string MarkerText = "DDR";
    /// <summary>
    /// This and the next three tokens replace NUL, LF, CR and apostrophe in encoded output, and are
    /// turned back into those characters before decoding.
    /// </summary>
    private const string SepNull = "lLuNsI";
    private const string SepLf = "dEeFsI";
    private const string SepCr = "ReTnEsI";
    private const string SepQuote = "39sI39";

    /// <summary>
    /// Null becomes empty, and the result is trimmed.
    /// </summary>
    public static string DecryptText(string value) =>
        GetCrypted(value ?? "", CryptoType.Decrypt, ContentType.Text).Trim();

    public static string DecryptId(string value) =>
        GetCrypted(value ?? "", CryptoType.Decrypt, ContentType.Id).Trim();

    private static string GetCrypted(string expression, CryptoType cryptoType, ContentType contentType)
    {
        // Captured so the finally block can restore both cultures whatever path the call takes.
        var originalCulture = Thread.CurrentThread.CurrentCulture;
        var originalUiCulture = Thread.CurrentThread.CurrentUICulture;
        // Strings.Asc and Chr map characters through the current culture's ANSI code page, so
        // fa-IR fixes which byte values the mixing passes see.
        var persianCulture = new System.Globalization.CultureInfo("fa-IR");
        Thread.CurrentThread.CurrentCulture = persianCulture;
        Thread.CurrentThread.CurrentUICulture = persianCulture;
        try
        {
            // Inputs shorter than three characters, such as "ab", pass through unchanged.
            if (string.IsNullOrEmpty(expression) || expression.Length < 3) return expression;
            if (expression == SeparatorText) return "";

            return contentType switch
            {
                ContentType.Text => CryptText(expression, cryptoType),
                ContentType.Id => CryptId(expression, cryptoType),
                _ => expression
            };
        }
        catch
        {
            // A parse or conversion failure anywhere in either scheme yields an empty string.
            return "";
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = originalCulture;
            Thread.CurrentThread.CurrentUICulture = originalUiCulture;
        }
    }

    private static string CryptText(string expression, CryptoType cryptoType)
    {
        // Each key scales a neighbouring byte in one of the four mixing passes.
        const int key1 = 33, key2 = 19, key3 = 176, key4 = 102;

        if (cryptoType == CryptoType.Encrypt)
        {
            if (expression.Contains(' '))
                return string.Join(SeparatorText, expression.Split(' ').Select(x => CryptText(x, CryptoType.Encrypt)));

            var n = expression.Select(Strings.Asc).ToArray();
            // Each pass XORs a byte with a neighbour and with a keyed product of a neighbour,
            // alternating forward and backward so every byte depends on the whole word.
            for (var i = 1; i <= n.Length - 1; i++) n[i] = n[i] ^ n[i - 1] ^ key1 * n[i - 1] % 256;
            for (var i = n.Length - 2; i >= 0; i--) n[i] = n[i] ^ n[i + 1] ^ key2 * n[i + 1] % 256;
            for (var i = 2; i <= n.Length - 1; i++) n[i] = n[i] ^ n[i - 2] ^ key3 * n[i - 1] % 256;
            for (var i = n.Length - 3; i >= 0; i--) n[i] = n[i] ^ n[i + 2] ^ key4 * n[i + 1] % 256;
            var output = string.Concat(n.Select(Strings.Chr));
            output = output.Replace('\0'.ToString(), SepNull).Replace('\n'.ToString(), SepLf)
                .Replace('\r'.ToString(), SepCr).Replace('\''.ToString(), SepQuote);
            return output + MarkerText;
        }

        // Only text carrying the marker is treated as encoded.
        if (!expression.Contains(MarkerText)) return expression;
        if (expression.Contains(SeparatorText))
            return string.Join(" ", expression.Split(new[] { SeparatorText }, StringSplitOptions.None)
                .Select(x => CryptText(x, CryptoType.Decrypt))).Trim();

        expression = expression.Replace(MarkerText, "");
        expression = expression.Replace(SepNull, '\0'.ToString()).Replace(SepLf, '\n'.ToString())
            .Replace(SepCr, '\r'.ToString()).Replace(SepQuote, '\''.ToString());
        var chars = expression.Select(Strings.Asc).ToArray();
        // Runs the four passes in reverse order and direction, so each one XORs in the same
        // neighbour-derived value its encrypt pass added, which cancels it.
        for (var i = 0; i <= chars.Length - 3; i++) chars[i] = chars[i] ^ chars[i + 2] ^ key4 * chars[i + 1] % 256;
        for (var i = chars.Length - 1; i >= 2; i--) chars[i] = chars[i] ^ chars[i - 2] ^ key3 * chars[i - 1] % 256;
        for (var i = 0; i <= chars.Length - 2; i++) chars[i] = chars[i] ^ chars[i + 1] ^ key2 * chars[i + 1] % 256;
        for (var i = chars.Length - 1; i >= 1; i--) chars[i] = chars[i] ^ chars[i - 1] ^ key1 * chars[i - 1] % 256;
        return string.Concat(chars.Select(Strings.Chr));
    }

    private static string CryptId(string expression, CryptoType cryptoType)
    {
        if (cryptoType == CryptoType.Encrypt)
        {
            // The key is 9 minus the fourth character plus the two digits after it, so "ABC312…"
            // gives 9-3+12=18.
            var key = 9 - int.Parse(expression.Substring(3, 1)) + int.Parse(expression.Substring(4, 2));
            var output = Conversion.Oct(int.Parse(Strings.Right(expression, 5)));
            output = (int.Parse(output) + key + 33).ToString();
            output = long.Parse(output).ToString("x");
            output = output.Replace("0", "R").Replace("1", "N").Replace("2", "Q").Replace("3", "M").Replace("4", "L")
                .Replace("5", "J").Replace("6", "O").Replace("7", "P").Replace("8", "K").Replace("9", "I");
            output = new string(Strings.StrReverse(output).ToCharArray());
            return Strings.Left(expression, 6) + output.PadLeft(5, '0').ToUpper();
        }

        // Input that is purely numeric is taken as already decoded.
        if (long.TryParse(expression, out _)) return expression;

        // Worked example with key 18: "000FM" trims to "FM", maps M to 3 giving "F3", reverses to
        // "3F" (63), then 63-18-33=12, which read as octal is 10, so the result is "ABC31200010".
        var key2 = 9 - int.Parse(expression.Substring(3, 1)) + int.Parse(expression.Substring(4, 2));
        var number = Strings.Right(expression, 5).TrimStart('0');
        number = number.Replace("R", "0").Replace("N", "1").Replace("Q", "2").Replace("M", "3").Replace("L", "4")
            .Replace("J", "5").Replace("O", "6").Replace("P", "7").Replace("K", "8").Replace("I", "9");
        number = new string(Strings.StrReverse(number).ToCharArray());
        var decValue = Convert.ToInt64(number, 16) - key2 - 33;
        number = decValue.ToString();
        var octValue = Convert.ToInt64(number, 8);
        number = octValue.ToString();
        // A negative result is shifted up by 65536.
        if (Convert.ToInt64(number) < 0) number = (long.Parse(number) + 65536).ToString();
        return Strings.Left(expression, 6) + number.PadLeft(5, '0');
    }
}
