/*
 * Checks BigInt values written as "mantissa#unit", worth mantissa × 10^unit: arithmetic with
 * BigInt and int operands, which must leave both operands unchanged, ordering across units, and
 * GetUnitText, which shows a count of hundredths with two decimals and a K or M suffix.
 */
using UnityEngine;
using Xunit;

public class BigIntTests
{
    [Fact]
    public void ArithmeticAcrossUnitsKeepsOperands()
    {
        var a = new BigInt("12345678#7");
        var b = new BigInt("20000000#6");
        Assert.Equal("6#0", (a / b).SetToString());
        Assert.Equal("12345678#7", a.SetToString());
        Assert.Equal("14345678#7", (a + b).SetToString());
        Assert.Equal("10345678#7", (a - b).SetToString());
        // The product keeps four digits of each mantissa: 1234 * 2000 at units 11 and 10.
        Assert.Equal("24680000#20", (a * b).SetToString());
        Assert.Equal("12345678#7", a.SetToString());
        Assert.Equal("20000000#6", b.SetToString());
        // The same four-digit cut as the product above: 1234 × 3 = 3702, padded back to 37020000
        // at unit 7, not 37037034.
        Assert.Equal("37020000#7", (a * 3).SetToString());
        Assert.Equal("12345678#7", a.SetToString());
        Assert.Equal("37020000#7", (3 * a).SetToString());
        Assert.Equal("12345678#7", a.SetToString());
        // 20000000#6 / 5 is 4000000 at unit 6, and it is written with an eight-digit mantissa as
        // 40000000#5.
        Assert.Equal("40000000#5", (b / 5).SetToString());
        Assert.Equal("500#0", (new BigInt("10000000#3") / 20000000).SetToString());
        Assert.Equal("0#0", (new BigInt(5) / b).SetToString());
    }

    [Fact]
    public void ComparesByUnitThenMantissa()
    {
        var small = new BigInt("99999999#0");
        var big = new BigInt("10000000#1");
        Assert.True(big > small);
        Assert.True(small < big);
        Assert.True(big >= new BigInt(100000000));
        Assert.True(big == new BigInt(100000000));
        Assert.False(big != new BigInt(100000000));
        Assert.True(small <= new BigInt(99999999));
    }

    [Fact]
    public void TextShowsHundredthsWithUnitSuffix()
    {
        new GameObject("ToolManager").AddComponent<ToolManager>();
        ConfigManager.Initsuffconfig();
        Assert.Equal("0", new BigInt(0).GetUnitText());
        Assert.Equal("0.05", new BigInt(5).GetUnitText());
        Assert.Equal("12.34", new BigInt(1234).GetUnitText());
        // 1234567 hundredths is 12345.67, cut rather than rounded to 12.34K; rounding would have
        // given 12.35K.
        Assert.Equal("12.34K", new BigInt(1234567).GetUnitText());
        Assert.Equal("123.45K", new BigInt(12345678).GetUnitText());
        Assert.Equal("123.45M", new BigInt("12345678#3").GetUnitText());
    }
}
