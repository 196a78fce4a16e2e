/*
 * Test helpers that give each test its own project folder and register records. Open makes a new
 * random folder under the temp path, copies DentalSetup.txt from the test output folder into it,
 * points IF there and reads it. Enter sets every temporary field one by one in the same order of
 * calls as the input screen, then commits them with DoModifyDentalData and returns its result, so
 * a test can check both success and the error ID.
 */
using System;
using System.IO;
using DentalFinderFree;

/// <summary>
/// テストごとのプロジェクトフォルダ(同梱の設定ファイル入り)と、入力画面と同じ手順での登録
/// </summary>
static class TestProject
{
    /// <summary>
    /// All '5': after Enter subtracts '1', every tooth is stored as 4.
    /// </summary>
    public const string NoInfoChart = "55555555555555555555555555555555";
    public const string Zeros = "00000000000000000000000000000000";

    public static string Open()
    {
        // A random folder name keeps tests from reading each other's data files.
        string dir = Path.Combine(Path.GetTempPath(), "DentalFinderFree.Tests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DentalSetup.txt"), Path.Combine(dir, "DentalSetup.txt"));
        IF.SetProjectPath(dir);
        IF.ReadProjectData();
        return dir;
    }

    /// <summary>
    /// PersonalInfo.setPersonalData と同じ呼び出しで登録(number 0:新規)し、DoModifyDentalData の結果を返す
    /// </summary>
    public static bool Enter(bool isAlive, int number, string key, string code, string chart,
        string bridge = Zeros, string child = Zeros, string name = "", string place = "", string summary = "", Gender sex = Gender.Unknown, int age = 0)
    {
        IF.SetTempDentalData((int)eTempDental.eTemp_AIDkey, -1, key);
        // The code is padded to five digits, so "7" is stored as "00007". int.Parse throws on
        // non-digit text.
        IF.SetTempDentalData((int)eTempDental.eTemp_AIDcode, -1, int.Parse(code).ToString("00000"));
        IF.SetTempDentalData((int)eTempDental.eTemp_Number, number, string.Empty);
        IF.SetTempDentalData((int)eTempDental.eTemp_Sex, (int)sex, string.Empty);
        IF.SetTempDentalData((int)eTempDental.eTemp_AgeGroup, age, string.Empty);
        IF.SetTempDentalData((int)eTempDental.eTemp_Valid, 1, string.Empty);
        IF.SetTempDentalData((int)eTempDental.eTemp_Summary, -1, summary);
        IF.SetTempDentalData((int)eTempDental.eTemp_Place, -1, place);
        IF.SetTempDentalData((int)eTempDental.eTemp_Name, -1, name);
        IF.SetTempDentalData((int)eTempDental.eTemp_Date, -1, "2026-12-14");
        IF.SetTempDentalKind(isAlive);
        // Number 0 means a new record; any positive number switches to modifying that record.
        IF.SetTempDentalProcess(number > 0);
        for (int i = 0; i < 32; i++)
        {
            // Relies on the 32 tooth entries following eTemp_DRU8, eTemp_BRU8 and eTemp_CRU8 in
            // order. Chart characters '1' to '6' become 0 to 5, and bridge and child characters
            // '0' and '1' become 0 and 1.
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU8 + i, chart[i] - '1', string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU8 + i, bridge[i] - '0', string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU8 + i, child[i] - '0', string.Empty);
        }
        return IF.DoModifyDentalData();
    }
}
