using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zenbetix.Core;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenbetix.Tests;

/// <summary>
/// A stand-in from stubs/, built beforehand by the README's test command, run until disposed.
/// </summary>
internal sealed class StandIn : IDisposable
{
    private readonly Process _process;

    private StandIn(Process process)
    {
        _process = process;
    }

    public static string RepositoryRoot
    {
        get
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs"))) folder = folder.Parent!;
            return folder.FullName;
        }
    }

    public static StandIn Start(string name, string arguments)
    {
        var dll = Path.Combine(RepositoryRoot, "stubs", name, "bin", "Debug", "net10.0", name + ".dll");
        var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments}")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        })!;
        var ready = new TaskCompletionSource<bool>();
        process.OutputDataReceived += (_, e) => { if (e.Data?.Contains("listening on") == true) ready.TrySetResult(true); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        if (!ready.Task.Wait(TimeSpan.FromSeconds(60)))
        {
            process.Kill();
            throw new InvalidOperationException(name + " did not start");
        }
        return new StandIn(process);
    }

    /// <summary>
    /// Points Laboratory.udl beside the program at a laboratory stand-in.
    /// </summary>
    public static void WriteUdl(int port) =>
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, ZenbetixDefaults.LaboratoryUdlFileName),
            "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\nProvider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Initial Catalog=Laboratory;Data Source=127.0.0.1," + port + "\r\n",
            System.Text.Encoding.Unicode);

    /// <summary>
    /// Gives the state store an empty folder of its own (Mono takes local application data from
    /// XDG_DATA_HOME).
    /// </summary>
    public static void UseEmptyStore() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "zenbetix-tests", Guid.NewGuid().ToString("N")));

    public void Dispose()
    {
        try { _process.Kill(); } catch (InvalidOperationException) { }
        _process.WaitForExit(5000);
        _process.Dispose();
    }
}

/// <summary>
/// The laboratory database on port 14330 with the static password, and the gateway on port 5080,
/// as tests/Zenbetix.Tests/App.config names them.
/// </summary>
public sealed class StandInsFixture : IDisposable
{
    public const int LaboratoryPort = 14330;
    private readonly StandIn _laboratory;
    private readonly StandIn _gateway;

    public StandInsFixture()
    {
        _laboratory = StandIn.Start("LaboratorySqlServer", $"{LaboratoryPort} \"{ZenbetixDefaults.StaticSqlPassword}\"");
        _gateway = StandIn.Start("ZenbetixGateway",
            $"--urls http://127.0.0.1:5080 --proxy-username \"{ZenbetixDefaults.TokenProxyUsername}\" --proxy-password \"{ZenbetixDefaults.TokenProxyPassword}\" " +
            "--oauth-basic Y2xpZW50OnNlY3JldA== --oauth-username ministry-user --oauth-password ministry-pass");
    }

    public void Dispose()
    {
        _laboratory.Dispose();
        _gateway.Dispose();
    }
}

[CollectionDefinition("stand-ins")]
public sealed class StandInsCollection : ICollectionFixture<StandInsFixture>
{
}
