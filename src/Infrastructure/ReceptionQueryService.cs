/*
 * Collects lab test result rows for a Persian date range from per-period result tables, narrowed
 * by a send filter, and returns them grouped by reception. FindEligibleReceptionsAsync opens one
 * connection and asks FindReceptTestTablesAsync for the table names that fall between the range
 * ends. For each table it builds a query with BuildReceptionQuery and runs it. Under the Completed
 * filter it first drops and recreates a SQL scalar function bound to that same table, so the
 * rebuild and the query must stay in that order on the shared connection. Rows are then screened
 * by HasSendableResult and grouped.
 */
using Dapper;
using Zenbetix.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Zenbetix.Infrastructure;

internal sealed class ReceptionQueryService
{
    private readonly LaboratoryConnectionFactory _connectionFactory;
    public ReceptionQueryService(LaboratoryConnectionFactory connectionFactory) { _connectionFactory = connectionFactory; }
    public async Task<IReadOnlyList<IGrouping<string, LabReceptionRow>>> FindEligibleReceptionsAsync(PersianDate from, PersianDate to, SendFilter filter, IProgress<string>? connectionStatus = null, CancellationToken cancellationToken = default)
    {
        using SqlConnection connection = await _connectionFactory.OpenConnectionAsync(connectionStatus, cancellationToken);
        // Tables are processed in the name order returned here, which sets the order in which
        // groups first appear.
        IReadOnlyList<string> tableNames = await FindReceptTestTablesAsync(connection, from, to);
        List<LabReceptionRow> rows = new List<LabReceptionRow>();
        foreach (string tableName in tableNames)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Only the Completed filter calls dbo.ReceptCompleteZenbetix, so the function is rebuilt
            // only then, and always for the table about to be queried.
            if (filter == SendFilter.Completed) await EnsureCompletedFunctionAsync(connection, tableName, cancellationToken);
            var query = BuildReceptionQuery(tableName, filter);
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("FromDate", from.ToString());
            parameters.Add("ToDate", to.ToString());
            IEnumerable<LabReceptionRow> tableRows = await connection.QueryAsync<LabReceptionRow>(new CommandDefinition(query, parameters, flags: CommandFlags.Buffered, cancellationToken: cancellationToken));
            // Rows with a blank ReceptionId are dropped here, so they never form an empty-key
            // group.
            rows.AddRange(tableRows.Where(x => !string.IsNullOrWhiteSpace(x.ReceptionId)));
        }
        // The sendability check runs once over the rows from all tables. GroupBy keeps keys in
        // order of first appearance, and each group keeps its rows in query order.
        return rows.Where(HasSendableResult).GroupBy(x => x.ReceptionId).ToList();
    }
    private static async Task<IReadOnlyList<string>> FindReceptTestTablesAsync(SqlConnection connection, PersianDate from, PersianDate to)
    {
        // This takes the characters at index 2 to 5 of the compact date and throws if that form is
        // shorter than six characters. SQL SUBSTRING(@InputID, 3, 4) in the completion function is
        // 1-based and reads the same four positions of a reception id.
        var fromSuffix = from.ToCompactString().Substring(2, 4);
        var toSuffix = to.ToCompactString().Substring(2, 4);
        string sql = @"SELECT TABLE_NAME
FROM INFORMATION_SCHEMA.TABLES
WHERE TABLE_NAME >= @FromTable AND TABLE_NAME <= @ToTable
ORDER BY TABLE_NAME";
        DynamicParameters parameters = new DynamicParameters();
        // The bounds are compared as strings, so they only span the intended tables while every
        // suffix has the same four-character width.
        parameters.Add("FromTable", "recepttestc" + fromSuffix);
        parameters.Add("ToTable", "recepttestc" + toSuffix);
        IEnumerable<string> tables = await connection.QueryAsync<string>(sql, parameters);
        return tables.ToList();
    }
    private static string BuildReceptionQuery(string tableName, SendFilter filter)
    {
        // Beta adds no condition at all. Every other case, including the default, requires a
        // non-empty vchNIC.
        var receptVisibilityFilter = filter switch
        {
            SendFilter.Signed => "R.bitSigned = 1 AND R.vchNIC <> '' AND R.vchNIC IS NOT NULL",
            SendFilter.Completed => "dbo.ReceptCompleteZenbetix(R.chrReceptID) = 1 AND R.vchNIC <> '' AND R.vchNIC IS NOT NULL",
            SendFilter.DeliveredToAnswering => "R.bitSigned = 1 AND R.chrReceptID IN (SELECT DISTINCT chrReceptID FROM AnsDeliveryToAnswering) AND R.vchNIC <> '' AND R.vchNIC IS NOT NULL",
            SendFilter.Approved => "dbo.ReceptIsApproved(R.chrReceptID) = 1 AND R.vchNIC <> '' AND R.vchNIC IS NOT NULL",
            SendFilter.Beta => "1 = 1",
            _ => "R.vchNIC <> '' AND R.vchNIC IS NOT NULL"
        };
        // Only the bracket-quoted table name and the fixed filter text are spliced in, while the
        // dates travel as parameters. The WHERE test on R.chrReceptDate drops rows whose LEFT JOIN
        // to Reception found no match, because NULL BETWEEN is never true.
        return $@"SELECT
    Rc.chrReceptID AS ChrReceptId,
    R.chrReceptDate AS ChrReceptDate,
    R.chrReceptTime AS ChrReceptTime,
    R.chrBirthDate AS ChrBirthDate,
    Rc.chrSaveDate AS ChrSaveDate,
    R.vchFname1 AS VchFname1,
    R.vchLname1 AS VchLname1,
    R.vchAddTel1 AS VchAddTel1,
    R.vchCellPhone1 AS VchCellPhone1,
    R.vchBookNum AS VchBookNum,
    R.vchNIC AS VchNic,
    R.tinInsurID AS TinInsurId,
    R.vchIssuerHID AS VchIssuerHid,
    R.vchTrackingCode AS VchTrackingCode,
    Ins.bitIsTamin AS BitIsTamin,
    Ins.bitIsKhadamat AS BitIsKhadamat,
    Ins.bitIsArtesh AS BitIsArtesh,
    R.bitSex AS BitSex,
    R.intDoctorID AS IntDoctorId,
    Rc.sinTestID AS SinTestId,
    Rc.sinRelatedTest AS SinRelatedTest,
    Rc.vchResult AS VchResult,
    Rc.chrStatus AS ChrStatus,
    T.vchLoincCode AS VchLoincCode,
    T.vchTestCode3 AS VchTestCode3,
    T.vchShortName AS VchShortName,
    U.vchUnitDesc AS VchUnitDesc,
    TR.fltfromNorm AS FltFromNorm,
    TR.fltToNorm AS FltToNorm,
    TR.vchRangeDesc AS VchRangeDesc,
    D.vchDoctorName AS VchDoctorName,
    D.vchDoctorCode AS VchDoctorCode,
    (SELECT TOP 1 vchDoctorCode FROM Setting) AS LabDoctorCode,
    S.vchSpecDesc AS VchSpecDesc,
    S.vchSpecCode AS VchSpecCode
FROM {QuoteIdentifier(tableName)} Rc
LEFT JOIN Reception R ON Rc.chrreceptid = R.chrreceptid
LEFT JOIN Test T ON Rc.sinTestID = T.sinTestID
LEFT JOIN Unit U ON U.sinUnitID = T.sinUnitID
LEFT JOIN TestRange TR ON Rc.binRangeID = TR.binRangeID
LEFT JOIN Doctor D ON R.intDoctorID = D.intDoctorID
LEFT JOIN Speciality S ON D.sinSpecID = S.sinSpecID
LEFT JOIN [Insurance] Ins ON R.tinInsurID = Ins.tinInsurID
WHERE {receptVisibilityFilter}
  AND R.chrReceptDate BETWEEN @FromDate AND @ToDate
ORDER BY Rc.chrreceptid, Rc.sinLineNum";
    }
    private static async Task EnsureCompletedFunctionAsync(SqlConnection connection, string tableName, CancellationToken cancellationToken)
    {
        // For a table named recepttestcABCD the suffix is ABCD. Names shorter than four characters
        // are used whole.
        var suffix = tableName.Length >= 4 ? tableName.Substring(tableName.Length - 4) : tableName;
        // CREATE FUNCTION fails if the function already exists, so any previous copy is dropped
        // first.
        await connection.ExecuteAsync(new CommandDefinition("IF OBJECT_ID('dbo.ReceptCompleteZenbetix', 'FN') IS NOT NULL DROP FUNCTION [dbo].[ReceptCompleteZenbetix]", cancellationToken: cancellationToken));
        string sql = $@"CREATE FUNCTION [dbo].[ReceptCompleteZenbetix] (@InputID char(11))
RETURNS Bit
AS
BEGIN
    DECLARE @IsComplete bit
    DECLARE @YearMonth char(4)
    SET @YearMonth = SUBSTRING(@InputID, 3, 4)
    SET @IsComplete = 1

    IF @YearMonth = '{suffix.Replace("'", "''")}'
    BEGIN
        IF EXISTS (
            SELECT RT.sinTestID
            FROM {QuoteIdentifier(tableName)} RT
            INNER JOIN Test T ON RT.sinTestID = T.sinTestID
            INNER JOIN [Section] S ON T.tinSectionID = S.tinSectionID
            WHERE RT.chrReceptID = @InputID
              AND S.tinSectionTypeID <> 12
              AND RT.vchResult = ''
              AND RT.bitInactive = 0
              AND RT.bitPrintSection = 1
              AND (RT.tinIsFree <> 1 OR RT.tinIsFree IS NULL)
        )
            SET @IsComplete = 0
        ELSE
            SET @IsComplete = 1
    END

    RETURN @IsComplete
END";
        // The function must exist before the query at the call site runs, because the Completed
        // filter calls it for every row.
        await connection.ExecuteAsync(new CommandDefinition(sql, cancellationToken: cancellationToken));
    }
    private static string QuoteIdentifier(string name)
    {
        // Closing brackets are doubled so the name stays one identifier, so a]b becomes [a]]b].
        return "[" + name.Replace("]", "]]") + "]";
    }
    private static bool HasSendableResult(LabReceptionRow row)
    {
        var result = row.VchResult?.Trim();
        // Placeholder results such as "*", "-", "$", "0" or "." count as empty.
        if (string.IsNullOrWhiteSpace(result) || result is "*" or "-" or "$" or "0" or ".") return false;
        // A result like "5.2" with both norms and the range description empty is rejected. Text
        // containing Positive or Negative is still accepted without a range.
        string rangeText = $"{row.FltFromNorm}{row.FltToNorm}{row.VchRangeDesc}".Trim();
        if (string.IsNullOrWhiteSpace(rangeText) && !IsBooleanResult(result)) return false;
        return HasValidTestIdentifier(row);
    }
    private static bool HasValidTestIdentifier(LabReceptionRow row)
    {
        bool hasLoinc = !string.IsNullOrWhiteSpace(row.VchLoincCode);
        string test3 = row.VchTestCode3?.Trim();
        // The test code counts only when its trimmed text starts with 8. Either this code or a
        // non-blank LOINC code is enough.
        bool normalizedRrlCode = !string.IsNullOrWhiteSpace(test3) && test3.StartsWith("8");
        return hasLoinc || normalizedRrlCode;
    }
    private static bool IsBooleanResult(string result)
    {
        // This is a case-insensitive substring match, so "weakly positive" qualifies.
        return result.Contains("Positive", StringComparison.OrdinalIgnoreCase)
            || result.Contains("Negative", StringComparison.OrdinalIgnoreCase);
    }
}
