/*
 * Drives record storage through IF in a fresh temp project per test, registering records the way
 * the input screen does through TestProject.Enter. The tests cover save-and-reload round trips,
 * modifying by number, refusing duplicate external IDs within one side, the error numbers for
 * unknown records and unreadable or unwritable files, the place list, and reading setup values.
 */
using System.IO;
using DentalFinderFree;
using Xunit;

public class DentalChartTests
{
    /// <summary>
    /// Digits 1 to 6 repeated; Enter subtracts '1', so each tooth is stored as 0 to 5 and must read
    /// back as the same digits. Flags marks only the first and last teeth.
    /// </summary>
    const string Chart = "12345612345612345612345612345612";
    const string Flags = "10000000000000000000000000000001";

    [Fact]
    public void NewRecordsOfBothKindsComeBackFieldForFieldAfterSaveAndRead()
    {
        string dir = TestProject.Open();
        // The summary holds a tab, a newline and a backslash so the test shows these come back
        // unchanged after save and reload. The child flag is set on the fourth tooth only.
        Assert.True(TestProject.Enter(true, 0, "A", "42", Chart, bridge: Flags, child: "0001" + new string('0', 28),
            name: "山田 太郎", summary: "一行目\t項目\n二行目\\終わり", sex: Gender.Womon, age: 3));
        Assert.True(TestProject.Enter(false, 0, "P", "7", TestProject.NoInfoChart, place: "東京都"));
        IF.SaveDataBase();
        Assert.Equal(0, IF.GetErrorID());

        // Pointing at the same folder and reading again reloads from the files SaveDataBase just
        // wrote, so the checks below test the saved data.
        IF.SetProjectPath(dir);
        IF.ReadProjectData();
        IF.MakeDentalChartList(true);
        Assert.Equal(1, IF.GetDentalChartListCount());
        // Key "A" and code "42" (padded to "00042" by Enter) come back joined as "A-00042". This
        // first alive record gets number "1".
        Assert.Equal("A-00042", IF.DentalChartGetExtID(0));
        Assert.Equal("1", IF.DentalChartGetID(0));

        IF.GetDentalData(true, 1);
        Assert.Equal("A-00042", IF.DentalChartBroGetExtID());
        // The gender value is expected back as "2", and age group 3 and valid flag 1 are expected
        // back as "3" and "1".
        Assert.Equal("2", IF.DentalChartBroGetSex());
        Assert.Equal("山田 太郎", IF.DentalChartBroGetName());
        Assert.Equal("3", IF.DentalChartBroGetAgeGroup());
        Assert.Equal("一行目\t項目\n二行目\\終わり", IF.DentalChartBroGetSummary());
        Assert.Equal(Chart, IF.DentalChartBroGetChart());
        Assert.Equal(Flags, IF.DentalChartBroGetBridge());
        Assert.Equal("0001" + new string('0', 28), IF.DentalChartBroGetCKind());
        Assert.Equal("2026-12-14", IF.DentalChartBroGetDate());
        Assert.Equal("1", IF.DentalChartBroGetValid());

        // The dead record is also number 1, so numbers count within each side.
        IF.GetDentalData(false, 1);
        Assert.Equal("P-00007", IF.DentalChartBroGetExtID());
        Assert.Equal("東京都", IF.DentalChartBroGetPlace());
        Assert.Equal(TestProject.NoInfoChart, IF.DentalChartBroGetChart());
    }

    [Fact]
    public void ModifyReplacesTheRecordWithThatNumberAndFailsOnAnUnknownOne()
    {
        TestProject.Open();
        TestProject.Enter(true, 0, "A", "1", Chart);
        TestProject.Enter(true, 0, "A", "2", Chart);

        // Number 2 with the process flag set replaces the second record. The count stays 2 and
        // record 1 keeps its chart.
        Assert.True(TestProject.Enter(true, 2, "A", "2", TestProject.NoInfoChart, name: "修正後"));
        IF.MakeDentalChartList(true);
        Assert.Equal(2, IF.GetDentalChartListCount());
        IF.GetDentalData(true, 2);
        Assert.Equal("修正後", IF.DentalChartBroGetName());
        Assert.Equal(TestProject.NoInfoChart, IF.DentalChartBroGetChart());
        IF.GetDentalData(true, 1);
        Assert.Equal(Chart, IF.DentalChartBroGetChart());

        // Modifying number 9, which was never registered, returns false with error 111.
        Assert.False(TestProject.Enter(true, 9, "A", "9", Chart));
        Assert.Equal(111, IF.GetErrorID());
    }

    [Fact]
    public void ExtIDsAreFoundAndRefusedOnlyWithinTheirKind()
    {
        TestProject.Open();
        TestProject.Enter(true, 0, "A", "1", Chart);
        TestProject.Enter(true, 0, "A", "2", Chart);

        // A-00002, the second record entered, is expected to give 1 on the alive side and -1 on
        // the dead side.
        Assert.Equal(1, IF.CheckDentalData(true, "A-00002"));
        Assert.Equal(-1, IF.CheckDentalData(false, "A-00002"));
        // Reusing an external ID on the same side fails with 110. On the other side it is accepted
        // and becomes that side's first record.
        Assert.False(TestProject.Enter(true, 0, "A", "2", Chart));
        Assert.Equal(110, IF.GetErrorID());
        Assert.True(TestProject.Enter(false, 0, "A", "2", Chart));
        IF.MakeDentalChartList(false);
        Assert.Equal("1", IF.DentalChartGetID(0));
    }

    [Fact]
    public void AnUnknownNumberGives108AndAnEmptyRecord()
    {
        TestProject.Open();
        TestProject.Enter(true, 0, "A", "1", Chart);

        // No dead record exists yet, so asking for dead number 1 gives 108 and leaves the external
        // ID empty.
        IF.GetDentalData(false, 1);

        Assert.Equal(108, IF.GetErrorID());
        Assert.Equal("該当データがありませんでした。", DataBaseError.GetErrorMessage(IF.GetErrorID()));
        Assert.Equal("", IF.DentalChartBroGetExtID());
        // Codes without a fixed text get a generic message that contains the number and ends with
        // "(DB Error)".
        Assert.EndsWith("(DB Error)", DataBaseError.GetErrorMessage(999));
        Assert.Contains("999", DataBaseError.GetErrorMessage(999));
    }

    [Fact]
    public void DataFilesThatCannotBeReadOrWrittenGive107And103()
    {
        string dir = TestProject.Open();
        // A data file holding one line that is not a record makes the read fail with 107.
        File.WriteAllText(Path.Combine(dir, "DentalData.txt"), "壊れた行\n");
        IF.ReadProjectData();
        Assert.Equal(107, IF.GetErrorID());

        // The subfolder does not exist, so saving there gives 103.
        IF.SetProjectPath(Path.Combine(dir, "ない"));
        IF.SaveDataBase();
        Assert.Equal(103, IF.GetErrorID());
    }

    [Fact]
    public void PlaceListHoldsThe47Prefectures()
    {
        IF.MakePlaceList();

        // Indexes run from 0 to 46; index 47, one past the end, is expected to give an empty
        // string.
        Assert.Equal(47, IF.GetStringListCount());
        Assert.Equal("北海道", IF.GetStringListAt(0));
        Assert.Equal("東京都", IF.GetStringListAt(12));
        Assert.Equal("沖縄県", IF.GetStringListAt(46));
        Assert.Equal("", IF.GetStringListAt(47));
        IF.ClearStringList();
        Assert.Equal(0, IF.GetStringListCount());
    }

    [Fact]
    public void SetupValuesAreReadByTheirESetupNumbers()
    {
        TestProject.Open();

        // These values come from the DentalSetup.txt that Open copies into the project.
        Assert.Equal(1, IF.GetTempSetupIntData((int)eSetup.eSetup_Factor));
        Assert.Equal(1.0, IF.GetTempSetupDoubleDataPro((int)eSetup.eSetup_ScoreA_1));
        // 生前 部分修復(1) → 死後 健全(0) は矛盾、死後 部分修復 ← 生前 健全 は矛盾なし
        Assert.Equal(-1.0, IF.GetTempSetupDoubleDataPro((int)eSetup.eSetup_ScoreA_7));
        Assert.Equal(0.5, IF.GetTempSetupDoubleDataPro((int)eSetup.eSetup_ScoreB_7));
        // eSetup_ScoreB_36 - 1 reads the entry just before ScoreB_36.
        Assert.Equal(0.0, IF.GetTempSetupDoubleDataPro((int)eSetup.eSetup_ScoreB_36 - 1));
    }
}
