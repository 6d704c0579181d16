using System.Threading.Tasks;
using Xunit;
using Zenbetix.Infrastructure;

namespace Zenbetix.Tests;

public sealed class UpdateServiceTests
{
    [Fact]
    public async Task SilentCheckFindsOnlyANewerVersion()
    {
        Assert.True(await CheckAgainst("99.0.0"));
        Assert.False(await CheckAgainst("1.9.9"));
    }

    private static async Task<bool> CheckAgainst(string version)
    {
        using var gateway = StandIn.Start("ZenbetixGateway", $"--urls http://127.0.0.1:5081 --update-version {version} --update-zip-url http://127.0.0.1:5081/update.zip");
        using var service = new UpdateService();
        return await service.CheckForUpdatesSilentlyAsync();
    }
}
