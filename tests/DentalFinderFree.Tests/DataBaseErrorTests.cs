/*
 * Checks that errors 103 and 2003 map to their fixed texts, and that 2004 and 2005 return the same
 * text as 2003.
 */
using DentalFinderFree;
using Xunit;

public class DataBaseErrorTests
{
    [Fact]
    public void FixedCodesHaveTheirOwnTextsAndTheImportCodesShareOne()
    {
        Assert.Equal("データベースが作成できませんでした。", DataBaseError.GetErrorMessage(103));
        Assert.Equal("インポートが異常終了しました。", DataBaseError.GetErrorMessage(2003));
        Assert.Equal(DataBaseError.GetErrorMessage(2003), DataBaseError.GetErrorMessage(2004));
        Assert.Equal(DataBaseError.GetErrorMessage(2003), DataBaseError.GetErrorMessage(2005));
    }
}
