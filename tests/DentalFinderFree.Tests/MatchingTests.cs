/*
 * Registers one alive record and four dead ones that differ only in their first six teeth, runs
 * the matching in each direction, and checks the per-option candidate order, the counts and the
 * scores read back through IF. It also rebuilds ToothInfo objects from the match data, in the same
 * way the individual search does, to check the tooth-by-tooth flags.
 */
using System.IO;
using System.Linq;
using DentalFinderFree;
using Xunit;

public class MatchingTests
{
    /// <summary>
    /// Twenty-six '5' teeth fill out the 32 characters after the six that vary. The tests expect a
    /// search count of 6, so these teeth are left out of it.
    /// </summary>
    static readonly string Rest = new string('5', 26);
    static readonly SearchSettings.SearchDirection AliveToDead = new SearchSettings.SearchDirection(SearchSettings.SearchDirection.Direction.AliveToDead);
    static readonly SearchSettings.SearchDirection DeadToAlive = new SearchSettings.SearchDirection(SearchSettings.SearchDirection.Direction.DeadToAlive);

    /// <summary>
    /// 生前 A-00001 と、オプションごとに順位の変わる死後 4 件(P-00004 は P-00002 と同じチャート)
    /// </summary>
    static string EnterRecords()
    {
        string dir = TestProject.Open();
        TestProject.Enter(true, 0, "A", "1", "233123" + Rest);
        TestProject.Enter(false, 0, "P", "1", "443214" + Rest);
        TestProject.Enter(false, 0, "P", "2", "254121" + Rest);
        TestProject.Enter(false, 0, "P", "3", "133612" + Rest, child: "01" + new string('0', 30));
        TestProject.Enter(false, 0, "P", "4", "254121" + Rest);
        return dir;
    }

    /// <summary>
    /// Collects the external IDs of match i's candidates for one option, in rank order.
    /// </summary>
    static string[] Ranking(int i, int option)
    {
        return Enumerable.Range(0, IF.DentalScoreGetCount(i, option)).Select(j => IF.DentalScoreGetExtID(i, option, j)).ToArray();
    }

    [Fact]
    public void AliveToDeadRanksEveryCandidateByEachOption()
    {
        string dir = EnterRecords();

        IF.MakeMatchingData(AliveToDead);

        Assert.Equal(1, IF.DentalMatchGetCount());
        Assert.Equal("AM", IF.DentalMatchGetKind(0));
        // P-00002 and P-00004 share a chart and come out next to each other under every option,
        // with P-00002 (entered first) ahead.
        Assert.Equal(new[] { "P-00002", "P-00004", "P-00003", "P-00001" }, Ranking(0, 0));
        Assert.Equal(new[] { "P-00003", "P-00001", "P-00002", "P-00004" }, Ranking(0, 1));
        Assert.Equal(new[] { "P-00001", "P-00002", "P-00004", "P-00003" }, Ranking(0, 2));
        Assert.Equal(new[] { "P-00002", "P-00004", "P-00001", "P-00003" }, Ranking(0, 3));
        Assert.Equal(new[] { 2, 1, 1, 2 }, Enumerable.Range(0, 4).Select(k => IF.DentalScoreGetPriority(0, k, false)));

        // P-00003: 検索数 6、完全一致 2、全修復・欠損 2、矛盾なし 3、スコア -0.5
        Assert.Equal("PM", IF.DentalScoreGetPairKind(0, 1, 0));
        Assert.Equal(6, IF.DentalScoreGetSearchCount(0, 1, 0));
        // Alive 233123 against P-00003 133612: teeth 1 and 2 are equal (3 against "d3" and 3),
        // teeth 0, 3, 4 and 5 differ, which gives 2 exact matches.
        Assert.Equal(2, IF.DentalScoreGetExactCount(0, 1, 0));
        Assert.Equal(2, IF.DentalScoreGetRepairCount(0, 1, 0));
        Assert.Equal(3, IF.DentalScoreGetNoContradictionCount(0, 1, 0));
        Assert.Equal(-0.5, IF.DentalScoreGetScore(0, 1, 0));

        string setup = Path.Combine(dir, "DentalSetup.txt");
        // The edited setup line must be read back, so the records are saved first and everything
        // is reloaded. P-00003's score then moves from -0.5 to -1.0.
        File.WriteAllText(setup, File.ReadAllText(setup).Replace("\n2 1\n", "\n2 2\n"));
        IF.SaveDataBase();
        IF.ReadProjectData();
        IF.MakeMatchingData(AliveToDead);
        Assert.Equal(-1.0, IF.DentalScoreGetScore(0, 1, 0));
    }

    [Fact]
    public void DeadToAliveUsesTheOtherTableReadsConsistencyFromTheAliveSideAndLeavesNothingOfTheEarlierSearch()
    {
        EnterRecords();
        IF.MakeMatchingData(AliveToDead);

        IF.MakeMatchingData(DeadToAlive);

        // Four matches, one per dead record, in entry order; none are left from the earlier
        // alive-to-dead run, which had one.
        Assert.Equal(4, IF.DentalMatchGetCount());
        Assert.Equal(new[] { "P-00001", "P-00002", "P-00003", "P-00004" }, Enumerable.Range(0, 4).Select(IF.DentalMatchGetExtID));
        Assert.Equal("PM", IF.DentalMatchGetKind(2));
        Assert.Equal(new[] { "A-00001" }, Ranking(2, 0));
        Assert.Equal("AM", IF.DentalScoreGetPairKind(2, 0, 0));
        // Reversing the direction gives P-00003 and A-00001 the same consistency count and score
        // as the alive-to-dead pair.
        Assert.Equal(3, IF.DentalScoreGetNoContradictionCount(2, 0, 0));
        Assert.Equal(-0.5, IF.DentalScoreGetScore(2, 0, 0));
    }

    [Fact]
    public void NoCandidatesGiveZeroCountsAndEmptyTexts()
    {
        TestProject.Open();
        // With no records at all, the candidate count for match 0 is still expected to be 0.
        IF.MakeMatchingData(AliveToDead);
        Assert.Equal(0, IF.DentalScoreGetCount(0, 0));

        TestProject.Enter(true, 0, "A", "1", "233123" + Rest);
        IF.MakeMatchingData(AliveToDead);

        Assert.Equal(1, IF.DentalMatchGetCount());
        Assert.Equal(0, IF.DentalScoreGetCount(0, 3));
        // One alive record and no dead ones: match 0 exists, but it has no candidates, its
        // priority is 0 and asking for candidate 0 gives an empty ID.
        Assert.Equal(0, IF.DentalScoreGetPriority(0, 3, false));
        Assert.Equal("", IF.DentalScoreGetExtID(0, 3, 0));
    }

    [Fact]
    public void IndividualSearchMatchesACandidateOnExactlyTheEqualTeeth()
    {
        EnterRecords();
        IF.MakeMatchingData(AliveToDead);

        // IndividualSearch.makeTableData と同じ作り方
        var key = new ToothInfo(IF.DentalMatchGetExtID(0), string.Empty, IF.DentalMatchGetChart(0), IF.DentalMatchGetPresent(0), IF.DentalMatchGetCKind(0), new string('0', 32));
        var candidate = new ToothInfo(IF.DentalScoreGetExtID(0, 1, 0), string.Empty, IF.DentalScoreGetChart(0, 1, 0), IF.DentalScoreGetPresent(0, 1, 0), IF.DentalScoreGetCKind(0, 1, 0), new string('0', 32));
        candidate.CompareWith(key);

        // P-00003 has the child flag on tooth 1, so its 3 shows as "d3" and still matches the
        // key's 3.
        Assert.Equal("d3", candidate.ToothData[1]);
        Assert.Equal(new[] { false, true, true, false, false, false }, candidate.IsMatching.Take(6));
        Assert.All(candidate.IsMatching.Skip(6), Assert.True);
    }
}
