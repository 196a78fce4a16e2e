/*
 * Holds one person's external ID and 32 per-tooth entries, built from 32-character strings with
 * one character per tooth. It can be deep-copied and can mark, tooth by tooth, whether its state
 * equals another record's once marks are ignored.
 */
namespace DentalFinderFree
{
    /// <summary>
    /// 一人分の歯科情報(ID・32 本の歯の状態・歯ごとの一致)
    /// </summary>
    public class ToothInfo
    {
        public string ID { get; }

        /// <summary>
        /// 歯の状態(1～6)。小児歯は先頭に "d" を付ける
        /// </summary>
        public string[] ToothData { get; }

        public bool[] IsMatching { get; }

        public ToothInfo(string id, string name, string chart, string present, string childKind, string matching)
        {
            this.ID = id;
            this.ToothData = new string[32];
            this.IsMatching = new bool[32];
            for (int i = 0; i < 32; i++)
            {
                // With chart "1234..." and childKind "0001...", tooth 3 becomes "d4" and tooth 0
                // stays "1". Any string shorter than 32 characters throws here.
                this.ToothData[i] = (childKind[i] != '0' ? "d" : "") + chart[i];
                this.IsMatching[i] = matching[i] != '0';
            }
        }

        public ToothInfo(ToothInfo other)
        {
            this.ID = other.ID;
            // The arrays are cloned, so changing the copy's teeth or flags leaves the source
            // untouched.
            this.ToothData = (string[])other.ToothData.Clone();
            this.IsMatching = (bool[])other.IsMatching.Clone();
        }

        /// <summary>
        /// 歯ごとに key と同じ状態か(記号は除く)を IsMatching に設定する
        /// </summary>
        public void CompareWith(ToothInfo key)
        {
            for (int i = 0; i < 32; i++)
            {
                this.IsMatching[i] = status(this.ToothData[i]) == status(key.ToothData[i]);
            }
        }

        private static string status(string toothData)
        {
            // Removing "d" and "#" lets "d3" match "3"; only the remaining state characters are
            // compared.
            return toothData.Replace("d", "").Replace("#", "");
        }
    }
}
