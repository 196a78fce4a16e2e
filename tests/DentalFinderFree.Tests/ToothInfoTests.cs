/*
 * Checks that only teeth flagged in childKind get the "d" prefix, and that IsMatching starts as
 * given by the matching string.
 */
using DentalFinderFree;
using Xunit;

public class ToothInfoTests
{
    const string Chart = "12345612345612345612345612345612";

    [Fact]
    public void OnlyChildTeethGetTheMarkAndMatchingStartsFromTheGivenFlags()
    {
        var info = new ToothInfo("A-00001", "", Chart, new string('0', 32), "0001" + new string('0', 28), "1" + new string('0', 31));

        Assert.Equal("1", info.ToothData[0]);
        Assert.Equal("d4", info.ToothData[3]);
        Assert.True(info.IsMatching[0]);
        Assert.False(info.IsMatching[1]);
    }
}
