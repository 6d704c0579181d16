using System;

namespace Zenbetix;

/// <summary>
/// .NET Framework has no string.Contains(string, StringComparison); this gives it for the callers
/// in namespace Zenbetix and below.
/// </summary>
internal static class StringExtensions
{
    public static bool Contains(this string text, string value, StringComparison comparisonType) =>
        text.IndexOf(value, comparisonType) >= 0;
}
