using System;
using Xunit;
using Zenbetix.Core;
using Zenbetix.UI;

namespace Zenbetix.Tests;

public sealed class PersianDateTests
{
    [Fact]
    public void RoundTripsThroughDateTimeAndAddsDaysAcrossMonthAndYearEnds()
    {
        var nowruz = PersianDate.FromDateTime(new DateTime(2025, 3, 21));
        Assert.Equal("1404/01/01", nowruz.ToString());
        Assert.Equal("14040101", nowruz.ToCompactString());
        Assert.Equal(new DateTime(2025, 3, 21), nowruz.ToDateTime());

        Assert.Equal("1403/12/30", nowruz.AddDays(-1).ToString());
        Assert.Equal("1404/02/01", nowruz.AddDays(31).ToString());
    }

    [Fact]
    public void DateInputRefusesAnImpossibleDate()
    {
        using var input = new PersianDateInput();
        input.Value = PersianDate.FromDateTime(new DateTime(2025, 3, 20));
        Assert.True(input.TryGetValue(out var date));
        Assert.Equal("1403/12/30", date.ToString());

        // 1404 is no leap year, so its last month has 29 days.
        input.Controls[0].Text = "1404/12/30";
        Assert.False(input.TryGetValue(out _));
        input.Controls[0].Text = "1404/13/01";
        Assert.False(input.TryGetValue(out _));
    }
}
