/*
 * Immutable set of search conditions shared by the search screens. Each of its three parts wraps
 * one id, set once in its constructor, and turns that id into display text through ToString. The
 * comment on the class ties each id to a combo box index, so id, enum value and combo position
 * must stay in the same order.
 */
namespace DentalFinderFree
{
    /// <summary>
    /// 検索条件(方向・オプション・表示数)。コンボボックスの番号と各 id は同じ値
    /// </summary>
    public class SearchSettings
    {
        public SearchDirection Direction { get; }
        public SearchOption Option { get; }
        public SearchViewCount ViewCount { get; }

        public SearchSettings(SearchDirection.Direction direction, SearchOption.Option option, int viewCount)
        {
            this.Direction = new SearchDirection(direction);
            this.Option = new SearchOption(option);
            this.ViewCount = new SearchViewCount(viewCount);
        }

        /// <summary>
        /// 検索方向
        /// </summary>
        public class SearchDirection
        {
            public enum Direction
            {
                AliveToDead,
                DeadToAlive,
            };

            public Direction id { get; }

            public SearchDirection(Direction id)
            {
                this.id = id;
            }

            public override string ToString()
            {
                // Any value other than AliveToDead shows the dead-to-alive text.
                return id == Direction.AliveToDead ? "生前→死後" : "死後→生前";
            }
        }

        /// <summary>
        /// 並び替えのオプション
        /// </summary>
        public class SearchOption
        {
            public enum Option
            {
                Exact,
                Repair,
                Consistent,
                Score,
            };

            /// <summary>
            /// Indexed by the Option value, so the order must follow the enum: Exact (0) gives the
            /// first text and Score (3) the last. An id outside 0 to 3 throws on lookup.
            /// </summary>
            private static readonly string[] names = { "完全一致数", "全修復・欠損一致数", "矛盾なし一致数", "スコア" };

            public Option id { get; }

            public SearchOption(Option id)
            {
                this.id = id;
            }

            public override string ToString()
            {
                return names[(int)id];
            }
        }

        /// <summary>
        /// 表示数(id + 1 件を表示)
        /// </summary>
        public class SearchViewCount
        {
            public int id { get; }

            public SearchViewCount(int id)
            {
                this.id = id;
            }

            public override string ToString()
            {
                // The id is zero-based, so id 0 shows "1" and id 4 shows "5".
                return (id + 1).ToString();
            }
        }
    }
}
