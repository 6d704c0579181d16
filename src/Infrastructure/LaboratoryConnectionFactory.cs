using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

/// <summary>
/// Opens the laboratory's database on the server that Laboratory.udl beside the program names. The
/// static password is tried first, then the laboratory's generated password of today and of each
/// earlier day, for as long as the server refuses the login.
/// </summary>
internal sealed class LaboratoryConnectionFactory
{
    private const int LoginFailedError = 18456;
    private readonly PasswordGenerationService _passwordGenerationService = new();

    public async Task<SqlConnection> OpenConnectionAsync(IProgress<string>? status = null, CancellationToken cancellationToken = default)
    {
        var udlPath = Path.Combine(AppContext.BaseDirectory, ZenbetixDefaults.LaboratoryUdlFileName);
        status?.Report("خواندن فایل اتصال " + udlPath);
        if (!File.Exists(udlPath))
            throw new InvalidOperationException("فایل اتصال به پایگاه داده آزمایشگاه پیدا نشد: " + udlPath);
        var dataSource = ReadDataSource(udlPath);

        status?.Report("اتصال به پایگاه داده آزمایشگاه روی " + dataSource);
        var passwords = new[] { ZenbetixDefaults.StaticSqlPassword }
            .Concat(Enumerable.Range(0, ZenbetixDefaults.MaxPasswordRetryDays + 1).Select(day => _passwordGenerationService.GeneratePassword(-day)));
        foreach (var password in passwords)
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = dataSource,
                InitialCatalog = ZenbetixDefaults.SqlDatabaseName,
                UserID = ZenbetixDefaults.SqlUserId,
                Password = password
            };
            var connection = new SqlConnection(builder.ConnectionString);
            try
            {
                await connection.OpenAsync(cancellationToken);
                status?.Report("اتصال به پایگاه داده آزمایشگاه برقرار شد");
                return connection;
            }
            catch (SqlException ex) when (ex.Number == LoginFailedError)
            {
                connection.Dispose();
                status?.Report("رمز عبور پایگاه داده پذیرفته نشد، رمز دیگری امتحان می‌شود");
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                connection.Dispose();
                throw new InvalidOperationException("اتصال به پایگاه داده آزمایشگاه ناموفق بود: " + ex.Message, ex);
            }
        }

        throw new InvalidOperationException("هیچ رمز عبوری برای پایگاه داده آزمایشگاه پذیرفته نشد.");
    }

    private static string ReadDataSource(string udlPath)
    {
        // A data-link file holds an "[oledb]" line, a comment line and then the OLE DB init string.
        var initString = File.ReadAllLines(udlPath)
            .Select(x => x.Trim())
            .FirstOrDefault(x => x.Length > 0 && !x.StartsWith("[") && !x.StartsWith(";"));
        var builder = new DbConnectionStringBuilder { ConnectionString = initString ?? "" };
        if (builder.TryGetValue("Data Source", out var dataSource) && !string.IsNullOrWhiteSpace(dataSource?.ToString()))
            return dataSource.ToString();
        throw new InvalidOperationException("نام سرور در فایل اتصال به پایگاه داده آزمایشگاه پیدا نشد: " + udlPath);
    }
}
