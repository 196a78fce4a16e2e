using DentalFinderFree;
using Xunit;

public class ToothInfoTests
{
    const string Chart = "12345612345612345612345612345612";

    [Fact]
    public void ChildTeethAreMarkedAndMatchingStartsFromTheGivenFlags()
    {
        var info = new ToothInfo("A-00001", "", Chart, new string('0', 32), "0001" + new string('0', 28), "1" + new string('0', 31));

        Assert.Equal("1", info.ToothData[0]);
        Assert.Equal("d4", info.ToothData[3]);
        Assert.True(info.IsMatching[0]);
        Assert.False(info.IsMatching[1]);
    }

    [Fact]
    public void CompareWithMatchesTheSameStatusWhateverTheChildMark()
    {
        var key = new ToothInfo("A-00001", "", Chart, new string('0', 32), "0001" + new string('0', 28), new string('0', 32));
        var other = new ToothInfo("B-00001", "", "55" + Chart.Substring(2), new string('0', 32), new string('0', 32), new string('1', 32));

        other.CompareWith(key);

        Assert.False(other.IsMatching[0]);
        Assert.False(other.IsMatching[1]);
        Assert.True(other.IsMatching[3]);
        Assert.Equal(30, System.Array.FindAll(other.IsMatching, m => m).Length);
    }
}
