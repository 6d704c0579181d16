// Stand-in for the laboratory's SQL Server, used by tests and local runs: the SQLite database behind
// it, the T-SQL scalar functions created by clients, and the execution of one batch.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace LaboratorySqlServer;

internal enum ColumnKind { NVarChar, Int, Bit, Float }

internal sealed record Column(string Name, ColumnKind Kind);

internal sealed record ResultSet(List<Column> Columns, List<object?[]> Rows);

/// <summary>What one batch produced: its result sets, or for a statement without one the number
/// of rows it changed (-1 when that does not apply).</summary>
internal sealed record BatchOutcome(List<ResultSet> ResultSets, int RecordsAffected);

/// <summary>An error reported to the client as an ERROR token.</summary>
internal sealed class TdsErrorException(string message, int number = 50000, byte state = 1, byte errorClass = 16) : Exception(message)
{
    public int Number { get; } = number;
    public byte State { get; } = state;
    public byte Class { get; } = errorClass;
}

internal static class LabDatabase
{
    public static string ConnectionString { get; private set; } = "";

    /// <summary>Scalar functions by name (without schema); every connection sees them.</summary>
    public static readonly ConcurrentDictionary<string, TsqlFunction> Functions = new(StringComparer.OrdinalIgnoreCase);

    // The in-memory database lives as long as one connection to it stays open.
    private static SqliteConnection? _keeper;

    public static void Create()
    {
        string name = $"Laboratory-{Environment.ProcessId}-{Guid.NewGuid():N}";
        ConnectionString = new SqliteConnectionStringBuilder
        {
            DataSource = name,
            Mode = SqliteOpenMode.Memory,
            Cache = SqliteCacheMode.Shared,
        }.ToString();
        _keeper = new SqliteConnection(ConnectionString);
        _keeper.Open();
        using SqliteCommand command = _keeper.CreateCommand();
        command.CommandText = @"CREATE VIEW INFORMATION_SCHEMA_TABLES AS
SELECT 'Laboratory' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE
FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'";
        command.ExecuteNonQuery();
    }
}

/// <summary>The database side of one client connection: one SQLite connection. A function body
/// runs its statements on that same connection while the calling statement is still stepping;
/// SQLite allows this re-entry, whereas a second connection to the shared-cache database would
/// wait forever on the cache the caller holds.</summary>
internal sealed class LabSession : IDisposable
{
    private const int MaxNesting = 32;
    private static readonly Regex DropFunction = new(
        @"^IF\s+OBJECT_ID\s*\(\s*N?'(?<name>[^']+)'\s*(,\s*N?'\w+'\s*)?\)\s+IS\s+NOT\s+NULL\s+DROP\s+FUNCTION\s+(?<target>[\w\[\].]+)\s*;?$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
    private static readonly Regex CreateFunction = new(@"^CREATE\s+FUNCTION\b", RegexOptions.IgnoreCase);

    private readonly HashSet<string> _registered = new(StringComparer.OrdinalIgnoreCase);
    private SqliteConnection? _connection;
    private int _nesting;

    public BatchOutcome ExecuteBatch(string batch, IReadOnlyDictionary<string, object?> parameters)
    {
        string text = batch.Trim();
        Match drop = DropFunction.Match(text);
        if (drop.Success)
        {
            LabDatabase.Functions.TryRemove(TsqlFunction.NormalizeName(drop.Groups["target"].Value), out _);
            return new BatchOutcome(new List<ResultSet>(), -1);
        }
        if (CreateFunction.IsMatch(text))
        {
            TsqlFunction function = TsqlFunction.Parse(text);
            if (!LabDatabase.Functions.TryAdd(function.Name, function))
                throw new TdsErrorException($"There is already an object named '{function.Name}' in the database.", 2714);
            return new BatchOutcome(new List<ResultSet>(), -1);
        }

        using SqliteCommand command = CreateCommand(TsqlTranslator.Translate(text), parameters);
        var sets = new List<ResultSet>();
        using SqliteDataReader reader = command.ExecuteReader();
        do
        {
            if (reader.FieldCount > 0) sets.Add(ReadResultSet(reader));
        } while (reader.NextResult());
        return new BatchOutcome(sets, reader.RecordsAffected);
    }

    /// <summary>Runs one SELECT for a function body and returns its first value.</summary>
    public object? Scalar(string sql, IReadOnlyDictionary<string, object?> parameters)
    {
        using SqliteCommand command = CreateCommand(TsqlTranslator.Translate(sql), parameters);
        object? value = command.ExecuteScalar();
        return value is DBNull ? null : value;
    }

    private SqliteCommand CreateCommand(string sql, IReadOnlyDictionary<string, object?> parameters)
    {
        SqliteCommand command = Connection().CreateCommand();
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name.StartsWith('@') ? name : "@" + name, value ?? DBNull.Value);
        }
        return command;
    }

    /// <summary>The connection, with every function known so far registered on it (only between
    /// client statements: SQLite refuses to change functions while a statement runs). A
    /// registration looks the function up by name at each call, so a function dropped and
    /// created again needs no new registration.</summary>
    private SqliteConnection Connection()
    {
        if (_connection == null)
        {
            _connection = new SqliteConnection(LabDatabase.ConnectionString);
            _connection.Open();
        }
        if (_nesting > 0) return _connection;
        foreach (string name in LabDatabase.Functions.Keys)
        {
            if (_registered.Add(name)) _connection.CreateFunction<object?>(name, args => Invoke(name, args), isDeterministic: false);
        }
        return _connection;
    }

    private object? Invoke(string name, object?[] args)
    {
        if (!LabDatabase.Functions.TryGetValue(name, out TsqlFunction? function))
            throw new InvalidOperationException($"Cannot find either column \"dbo\" or the user-defined function \"dbo.{name}\".");
        if (_nesting >= MaxNesting) throw new InvalidOperationException($"Maximum function nesting level ({MaxNesting}) exceeded.");
        _nesting++;
        try
        {
            // Bit results are already 0/1 integers after coercion; SQLite takes no booleans.
            return function.Invoke(args.Select(a => a is DBNull ? null : a).ToArray(), this) ?? DBNull.Value;
        }
        finally
        {
            _nesting--;
        }
    }

    private static ResultSet ReadResultSet(SqliteDataReader reader)
    {
        int count = reader.FieldCount;
        var kinds = new ColumnKind?[count];
        var rows = new List<object?[]>();
        // A declared type decides the column's type; without one the first non-null value does.
        // (For a column without a declared type the reader reports the current value's storage
        // class, and BLOB while that value is NULL.)
        while (reader.Read())
        {
            var row = new object?[count];
            for (int i = 0; i < count; i++)
            {
                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                if (kinds[i] == null)
                {
                    string typeName = reader.GetDataTypeName(i);
                    if (row[i] != null || !typeName.Equals("BLOB", StringComparison.OrdinalIgnoreCase)) kinds[i] = KindOf(typeName);
                }
            }
            rows.Add(row);
        }
        var columns = new List<Column>();
        for (int i = 0; i < count; i++)
        {
            columns.Add(new Column(reader.GetName(i), kinds[i] ?? DeclaredKindOrText(reader, i)));
        }
        foreach (object?[] row in rows)
        {
            for (int i = 0; i < count; i++) row[i] = Convert(row[i], columns[i].Kind);
        }
        return new ResultSet(columns, rows);
    }

    private static ColumnKind DeclaredKindOrText(SqliteDataReader reader, int i)
    {
        try
        {
            return KindOf(reader.GetDataTypeName(i));
        }
        catch (InvalidOperationException)
        {
            return ColumnKind.NVarChar;
        }
    }

    private static ColumnKind KindOf(string typeName)
    {
        string t = typeName.ToLowerInvariant();
        if (t is "bit" || t.Contains("bool")) return ColumnKind.Bit;
        if (t.Contains("int")) return ColumnKind.Int;
        if (t.Contains("real") || t.Contains("floa") || t.Contains("doub")) return ColumnKind.Float;
        return ColumnKind.NVarChar;
    }

    private static object? Convert(object? value, ColumnKind kind)
    {
        if (value == null) return null;
        try
        {
            return kind switch
            {
                ColumnKind.Int => System.Convert.ToInt64(value, CultureInfo.InvariantCulture),
                ColumnKind.Bit => System.Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0,
                ColumnKind.Float => System.Convert.ToDouble(value, CultureInfo.InvariantCulture),
                _ => value switch
                {
                    byte[] bytes => System.Convert.ToHexString(bytes),
                    double d => d.ToString("R", CultureInfo.InvariantCulture),
                    _ => System.Convert.ToString(value, CultureInfo.InvariantCulture),
                },
            };
        }
        catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
        {
            throw new TdsErrorException($"Conversion failed when converting the value '{value}' to data type {kind}.", 245);
        }
    }

    public void Dispose() => _connection?.Dispose();
}
