/*
 * Declares gender, matching status, tooth status, grid focus and scroll direction enums, plus one
 * struct holding two points.
 */
namespace DentalFinderFree
{
    /// <summary>
    /// 性別
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default value of an unset Gender.
        /// </summary>
        Unknown,
        Man,
        Womon,
    };

    /// <summary>
    /// 照合結果
    /// </summary>
    public enum MatchingStatus
    {
        /// <summary>
        /// The first six members match ToothStatus by name and value, 0 through 5; MisMatch, at 6,
        /// has no counterpart there.
        /// </summary>
        Sound,
        Filling,
        Crown,
        Missing,
        NoInfo,
        Exist,
        MisMatch,
    };

    /// <summary>
    /// スクロール同期方向
    /// </summary>
    public enum SynchronizeDirection
    {
        Horizontal = 1,
        Vertical = 2,
        /// <summary>
        /// Both equals Horizontal | Vertical, that is 1 | 2.
        /// </summary>
        Both = 3,
    };

    /// <summary>
    /// 歯の位置(左上・右下)
    /// </summary>
    internal struct TeethPos
    {
        public System.Windows.Point ulPoints;
        public System.Windows.Point lrPoints;
    }

    /// <summary>
    /// 歯の状態
    /// </summary>
    public enum ToothStatus
    {
        Sound,
        Filling,
        Crown,
        Missing,
        NoInfo,
        Exist,
    };

    /// <summary>
    /// グリッドのフォーカス位置
    /// </summary>
    public enum eDataGridFocus
    {
        NotSelect,
        AfterDataFocus,
        BeforeDataFocus,
    };
}
