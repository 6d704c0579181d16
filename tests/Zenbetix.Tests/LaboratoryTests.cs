using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zenbetix.Core;
using Zenbetix.Infrastructure;

namespace Zenbetix.Tests;

[Collection("stand-ins")]
public sealed class LaboratoryTests
{
    public LaboratoryTests()
    {
        StandIn.WriteUdl(StandInsFixture.LaboratoryPort);
    }

    [Fact]
    public async Task EachFilterFindsItsReceptionsWithSendableRowsOnly()
    {
        var service = new ReceptionQueryService(new LaboratoryConnectionFactory());
        var expected = new Dictionary<SendFilter, string[]>
        {
            [SendFilter.Signed] = new[] { "14040100001", "14040100004", "14040200001" },
            [SendFilter.Completed] = new[] { "14040100001", "14040100004", "14040200001", "14040200002" },
            [SendFilter.DeliveredToAnswering] = new[] { "14040100001" },
            [SendFilter.Approved] = new[] { "14040100001", "14040200001", "14040200002" },
            [SendFilter.Beta] = new[] { "14040100001", "14040100002", "14040100003", "14040100004", "14040200001", "14040200002" }
        };
        foreach (var pair in expected)
        {
            var receptions = await service.FindEligibleReceptionsAsync(new PersianDate(1404, 1, 1), new PersianDate(1404, 2, 31), pair.Key);
            Assert.Equal(pair.Value, receptions.Select(x => x.Key));
            if (pair.Key != SendFilter.Beta) continue;
            // A placeholder, a range-less number and a row without a usable test code are dropped.
            Assert.Equal(new[] { "12.5", "Positive" }, receptions[0].Select(x => x.VchResult));
            Assert.Equal("5.1", Assert.Single(receptions[1]).VchResult);
            Assert.Equal("812345", Assert.Single(receptions[4]).VchTestCode3);
        }

        var oneMonth = await service.FindEligibleReceptionsAsync(new PersianDate(1404, 1, 12), new PersianDate(1404, 1, 31), SendFilter.Beta);
        Assert.Equal(new[] { "14040100002", "14040100003", "14040100004" }, oneMonth.Select(x => x.Key));
    }

    [Fact]
    public async Task FactoryTriesGeneratedPasswordsUntilOneIsAccepted()
    {
        var password = new PasswordGenerationService().GeneratePassword(-2);
        using var laboratory = StandIn.Start("LaboratorySqlServer", $"14331 \"{password}\"");
        StandIn.WriteUdl(14331);
        var steps = new List<string>();

        using var connection = await new LaboratoryConnectionFactory().OpenConnectionAsync(new Zenbetix.Application.ImmediateProgress<string>(steps.Add));

        Assert.Equal(ConnectionState.Open, connection.State);
        // The static password, today's and yesterday's were refused.
        Assert.Equal(3, steps.Count(x => x.Contains("رمز دیگری")));
        Assert.Contains(steps, x => x.Contains("127.0.0.1,14331"));
    }

    [Fact]
    public async Task FactoryFailsWithItsMessageWithoutTheUdlFile()
    {
        File.Delete(Path.Combine(AppContext.BaseDirectory, ZenbetixDefaults.LaboratoryUdlFileName));

        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => new LaboratoryConnectionFactory().OpenConnectionAsync());

        Assert.Contains("فایل اتصال به پایگاه داده آزمایشگاه پیدا نشد", error.Message);
    }
}
