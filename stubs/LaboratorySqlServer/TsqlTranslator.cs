// Stand-in for the laboratory's SQL Server, used by tests and local runs: rewrites the T-SQL the
// program sends into SQLite by simple textual rules (string literals and comments are left alone).
using System.Text;
using System.Text.RegularExpressions;

namespace LaboratorySqlServer;

internal static class TsqlTranslator
{
    private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
    private static readonly Regex Schema = new(@"\[dbo\]\.|\bdbo\.", Options);
    private static readonly Regex InformationSchemaTables = new(@"\[?\bINFORMATION_SCHEMA\]?\.\[?TABLES\b\]?", Options);
    private static readonly Regex Substring = new(@"\bSUBSTRING\s*\(", Options);
    private static readonly Regex IsNull = new(@"\bISNULL\s*\(", Options);
    private static readonly Regex UnicodePrefix = new(@"(?<![\w@#$\]])N(?=')", Options);
    private static readonly Regex Top = new(
        @"\bSELECT(?<distinct>\s+(?:DISTINCT|ALL))?\s+TOP\s*(?:\(\s*(?<n>[^()]+?)\s*\)|(?<n>\d+|@\w+))(?=[\s*\[(])", Options);
    private static readonly Regex Variable = new(@"@\w+", Options);

    public static string Translate(string sql)
    {
        sql = Replace(sql, Schema, _ => "");
        sql = Replace(sql, InformationSchemaTables, _ => "INFORMATION_SCHEMA_TABLES");
        sql = Replace(sql, Substring, _ => "substr(");
        sql = Replace(sql, IsNull, _ => "ifnull(");
        sql = Replace(sql, UnicodePrefix, _ => "");
        return RewriteTop(sql);
    }

    /// <summary>Spells every @variable outside literals through <paramref name="spelling"/>, so a
    /// variable written in another case still binds to its parameter.</summary>
    public static string RenameVariables(string sql, Func<string, string> spelling) => Replace(sql, Variable, m => spelling(m.Value));

    /// <summary>`SELECT [DISTINCT] TOP n rest` becomes `SELECT [DISTINCT] rest LIMIT n`, where rest
    /// ends at the parenthesis closing a sub-select, at a semicolon, or at the end of the text.</summary>
    private static string RewriteTop(string sql)
    {
        while (true)
        {
            string mask = Mask(sql);
            Match m = Top.Match(mask);
            if (!m.Success) return sql;
            int start = m.Index + m.Length, end = start, depth = 0;
            for (; end < mask.Length; end++)
            {
                char c = mask[end];
                if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) break;
                else if (c == ';' && depth == 0) break;
            }
            int tail = end;
            while (tail > start && char.IsWhiteSpace(mask[tail - 1])) tail--;
            string count = sql.Substring(m.Groups["n"].Index, m.Groups["n"].Length);
            sql = sql[..m.Index] + "SELECT" + m.Groups["distinct"].Value + sql[start..tail] + " LIMIT " + count + sql[tail..];
        }
    }

    /// <summary>Applies a pattern to the text with literals and comments masked, so only code is
    /// rewritten; positions in the mask are the positions in the text.</summary>
    private static string Replace(string sql, Regex pattern, Func<Match, string> replacement)
    {
        var result = new StringBuilder();
        int last = 0;
        foreach (Match m in pattern.Matches(Mask(sql)))
        {
            result.Append(sql, last, m.Index - last).Append(replacement(m));
            last = m.Index + m.Length;
        }
        return result.Append(sql, last, sql.Length - last).ToString();
    }

    /// <summary>The text with the inside of string literals replaced by '_' and comments by spaces.</summary>
    private static string Mask(string sql)
    {
        char[] m = sql.ToCharArray();
        for (int i = 0; i < m.Length; i++)
        {
            if (m[i] == '\'')
            {
                int j = i + 1;
                while (j < m.Length && !(m[j] == '\'' && (j + 1 >= m.Length || m[j + 1] != '\'')))
                {
                    if (m[j] == '\'') m[j++] = '_';
                    m[j++] = '_';
                }
                i = j;
            }
            else if (m[i] == '-' && i + 1 < m.Length && m[i + 1] == '-')
            {
                while (i < m.Length && m[i] != '\n') m[i++] = ' ';
            }
            else if (m[i] == '/' && i + 1 < m.Length && m[i + 1] == '*')
            {
                int close = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                int stop = close < 0 ? m.Length : close + 2;
                while (i < stop) m[i++] = ' ';
                i--;
            }
        }
        return new string(m);
    }
}
