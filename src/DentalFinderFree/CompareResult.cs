/*
 * Extends a copy of a ToothInfo with five comparison figures held as display-ready strings. The
 * full constructor turns the counts into plain integer text and formats the score to four
 * decimals. The one-argument constructor leaves all five empty, so a record without comparison
 * figures shows blank fields.
 */
namespace DentalFinderFree
{
    /// <summary>
    /// 照合結果を詳細結果画面へ表示するために作ったクラス。鑑定上に必要な情報の追加
    /// </summary>
    public class CompareResult : ToothInfo
    {
        public string SearchCount { get; set; }
        public string ExactCount { get; set; }
        public string RepairCount { get; set; }
        public string ConsistentCount { get; set; }
        public string ScoreCount { get; set; }

        public CompareResult(ToothInfo toothInfo, int search, int exact, int repair, int consistent, double score)
            :base(toothInfo)
        {
            this.SearchCount = search.ToString();
            this.ExactCount = exact.ToString();
            this.RepairCount = repair.ToString();
            this.ConsistentCount = consistent.ToString();
            // The fixed pattern rounds to four decimals, e.g. 0.123456 becomes "0.1235" and 2
            // becomes "2.0000"; the current culture picks the decimal separator.
            this.ScoreCount = score.ToString("0.0000");
        }
        public CompareResult(ToothInfo toothInfo)
            : base(toothInfo)
        {
            // Empty strings rather than null, so bound text fields show blank instead of nothing
            // being set.
            this.SearchCount = string.Empty;
            this.ExactCount = string.Empty;
            this.RepairCount = string.Empty;
            this.ConsistentCount = string.Empty;
            this.ScoreCount = string.Empty;
        }
    }
}
