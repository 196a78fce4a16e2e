/*
 * Shows one data-grid row per match entry read through IF, each row listing up to 50 ranked
 * candidates in repeating six-column groups, and lets the user change the matching direction, the
 * option and how many candidates are visible. The constructor fills the direction and option combo
 * boxes, builds the data with makeMatchingData and then makeTableData, adds 300 candidate columns,
 * and only then sets isInitialized so the selection handlers start working. Changing direction
 * rebuilds both the matching data and the table, while changing option rebuilds the table only.
 * Double-clicking a row opens an IndividualSearch window; the two windows keep option and view
 * count in step through delegates passed both ways. Only one individual window is open at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MahApps.Metro.Controls;

namespace DentalFinderFree
{
    /// <summary>
    /// 画面：全体検索検索
    /// </summary>
    public partial class FullSearch : MetroWindow
    {
        /// <summary>
        /// 個別検索画面の削除
        /// </summary>
        private Action closeIndividual;

        /// <summary>
        /// 個別検索画面に伝達するためのAction
        /// </summary>
        private Action<int> notifyOptionChangedToIndividual;

        /// <summary>
        /// 個別検索画面に伝達するためのAction
        /// </summary>
        private Action<int> notifyViewCountChangedToIndividual;

        /// <summary>
        /// 方向の一覧
        /// </summary>
        ObservableCollection<SearchSettings.SearchDirection> fullSearchDirection = new ObservableCollection<SearchSettings.SearchDirection>();

        /// <summary>
        /// オプションの一覧
        /// </summary>
        ObservableCollection<SearchSettings.SearchOption> fullSearchOption = new ObservableCollection<SearchSettings.SearchOption>();

        /// <summary>
        /// 表示数の一覧
        /// </summary>
        ObservableCollection<SearchSettings.SearchViewCount> fullSearchViewCount = new ObservableCollection<SearchSettings.SearchViewCount>();

        /// <summary>
        /// 全体検索結果
        /// </summary>
        public ObservableCollection<FullSearchResult> FullSearchResults = new ObservableCollection<FullSearchResult>();

        /// <summary>
        /// データグリッド初期化中フラグ(初期化が終わるまでは検索結果を消さない)
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// 個別検索画面の開閉フラグ
        /// </summary>
        public bool isIndividualOpen = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FullSearch(SearchSettings searchSettings)
        {
            InitializeComponent();

            //マッチング方向コンボボックスの設定
            fullSearchDirection.Add(new SearchSettings.SearchDirection(SearchSettings.SearchDirection.Direction.AliveToDead));
            fullSearchDirection.Add(new SearchSettings.SearchDirection(SearchSettings.SearchDirection.Direction.DeadToAlive));
            DirectionCB.ItemsSource = fullSearchDirection;
            // The id is cast straight to an index, so each direction id's integer value must equal
            // its position in the list built above: AliveToDead at 0, DeadToAlive at 1.
            DirectionCB.SelectedIndex = (int)searchSettings.Direction.id;

            //オプションコンボボックスの設定
            fullSearchOption.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Exact));
            fullSearchOption.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Repair));
            fullSearchOption.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Consistent));
            fullSearchOption.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Score));
            OptionCB.ItemsSource = fullSearchOption;
            // As with direction, the option id must match the list order: Exact 0, Repair 1,
            // Consistent 2, Score 3.
            OptionCB.SelectedIndex = (int)searchSettings.Option.id;

            //データ作成
            makeMatchingData();

            //表示数込み各種処理
            ViewCountCB.SelectedIndex = searchSettings.ViewCount.id;
            // The saved view count is set after makeMatchingData has rebuilt the view count list.
            // isInitialized is still false, so no columns are shown or hidden yet; the explicit
            // viewCountChanged call at the end of the constructor applies the visibility.
            makeTableData();

            //データグリッド(第一,第二の時用)設定
            FullSearchDataGrid.ItemsSource = FullSearchResults;
            //検索先がBeforeであればヘッダーの色を変更
            if (DirectionCB.SelectedIndex == 0)
            {
                // The row ID column and the candidate ID columns always get opposite styles:
                // Before here pairs with After for each TopN column, and the reverse when the
                // index is 1.
                IDColumn.HeaderStyle = FindResource("ColumnIDHeaderBeforeStyle") as Style;
            }
            else
            {
                IDColumn.HeaderStyle = FindResource("ColumnIDHeaderAfterStyle") as Style;
            }

            // Adds 50 groups of six columns after the two leading columns, so the grid has 302
            // columns. Group i starts at index 2 + 6i; for example, Top4 (i = 3) starts at column
            // 20. The direction and view count handlers depend on this layout.
            for (int i = 0; i < 50; i++)
            {
                // This local IDColumn shadows the field of the same name. Inside the loop it is
                // the candidate column; after the loop, IDColumn is the row ID column again.
                DataGridTextColumn IDColumn = new DataGridTextColumn();
                IDColumn.Width = 120;
                // Each binding indexes into the row's searchResults list, so group i shows the
                // candidate at rank i + 1.
                IDColumn.Binding = new System.Windows.Data.Binding(string.Format("searchResults[{0}].userId", i));
                IDColumn.CanUserSort = false;
                IDColumn.ElementStyle = FindResource("TextBlockCenterStyle") as Style;
                IDColumn.Header = string.Format("Top{0}", i + 1);
                //検索先がAfterであればヘッダーの色を変更
                if (DirectionCB.SelectedIndex == 0)
                {
                    IDColumn.HeaderStyle = FindResource("ColumnHeaderAfterStyle") as Style;
                }
                else
                {
                    IDColumn.HeaderStyle = FindResource("ColumnHeaderBeforeStyle") as Style;
                }
                FullSearchDataGrid.Columns.Add(IDColumn);

                DataGridTextColumn Search_cntColumn = new DataGridTextColumn();
                Search_cntColumn.Width = 80;
                Search_cntColumn.Binding = new System.Windows.Data.Binding(string.Format("searchResults[{0}].searchCnt", i));
                Search_cntColumn.CanUserSort = false;
                Search_cntColumn.Header = "検索数";
                Search_cntColumn.ElementStyle = FindResource("TextBlockRightStyle") as Style;
                FullSearchDataGrid.Columns.Add(Search_cntColumn);

                DataGridTextColumn CompleteColumn = new DataGridTextColumn();
                CompleteColumn.Width = 100;
                CompleteColumn.Binding = new System.Windows.Data.Binding(string.Format("searchResults[{0}].exactMatchCnt", i));
                CompleteColumn.CanUserSort = false;
                CompleteColumn.Header = "完全一致数";
                CompleteColumn.ElementStyle = FindResource("TextBlockRightStyle") as Style;
                FullSearchDataGrid.Columns.Add(CompleteColumn);

                DataGridTextColumn FullRepairColumn = new DataGridTextColumn();
                FullRepairColumn.Width = 140;
                FullRepairColumn.Binding = new System.Windows.Data.Binding(string.Format("searchResults[{0}].repairCnt", i));
                FullRepairColumn.CanUserSort = false;
                FullRepairColumn.Header = "全修復・欠損一致数";
                FullRepairColumn.ElementStyle = FindResource("TextBlockRightStyle") as Style;
                FullSearchDataGrid.Columns.Add(FullRepairColumn);

                DataGridTextColumn NotContradictionColumn = new DataGridTextColumn();
                NotContradictionColumn.Width = 120;
                NotContradictionColumn.Binding = new System.Windows.Data.Binding(string.Format("searchResults[{0}].noCoutCnt", i));
                NotContradictionColumn.CanUserSort = false;
                NotContradictionColumn.Header = "矛盾なし一致数";
                NotContradictionColumn.ElementStyle = FindResource("TextBlockRightStyle") as Style;
                FullSearchDataGrid.Columns.Add(NotContradictionColumn);

                DataGridTextColumn ScoreColumn = new DataGridTextColumn();
                ScoreColumn.Width = 80;
                ScoreColumn.Binding = new System.Windows.Data.Binding(string.Format("searchResults[{0}].score", i));
                ScoreColumn.CanUserSort = false;
                ScoreColumn.Header = "スコア";
                ScoreColumn.ElementStyle = FindResource("TextBlockRightStyle") as Style;
                FullSearchDataGrid.Columns.Add(ScoreColumn);
            }

            //ソート指定
            IDColumn.SortDirection = System.ComponentModel.ListSortDirection.Ascending;
            IDColumn.Header = "  (▲)  ";
            priorityColumn.SortDirection = null;
            priorityColumn.Header = "照合優先度( - )";

            //初期化完了
            isInitialized = true;
            //表示数処理(先頭を表示)
            viewCountChanged(null, null);
        }

        /// <summary>
        /// 検索条件を渡す処理
        /// </summary>
        public SearchSettings GetSetting()
        {
            // Builds a new SearchSettings from the current selections of the three combo boxes. It
            // is used to open the individual window with the same conditions.
            var direction = DirectionCB.SelectedItem as SearchSettings.SearchDirection;
            var option = OptionCB.SelectedItem as SearchSettings.SearchOption;
            var viewCount = ViewCountCB.SelectedItem as SearchSettings.SearchViewCount;

            // Direction and option always have a selection. The view count has none when there are
            // no candidates; -1 (no rows) is passed then.
            var setting = new SearchSettings(direction.id, option.id, viewCount == null ? -1 : viewCount.id);

            return setting;
        }

        /// <summary>
        /// 方向が変更された時の処理
        /// </summary>
        private void fullSearchDirectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // During the constructor, setting SelectedIndex can raise this and the other selection
            // events before the candidate columns exist. The flag keeps those calls from
            // rebuilding data or indexing into Columns too early.
            if (!isInitialized)
                return;

            // The matching data must be built first, because both the view count list and the
            // table are read from it. makeMatchingData also clamps the view count selection.
            makeMatchingData();
            makeTableData();

            //未検索状態に
            FullSearchDataGrid.SelectedIndex = -1;

            //検索先がBeforeであれば、それぞれのヘッダーの色を変更
            if (DirectionCB.SelectedIndex == 0)
            {
                IDColumn.HeaderStyle = FindResource("ColumnIDHeaderBeforeStyle") as Style;
                // Restyles the ID column of each candidate group. It starts at index 2 and steps
                // by 6. For example, a count of 3 gives columns 2, 8 and 14. Only the first
                // dentalCount groups are visited.
                int dentalCount = Math.Min(IF.DentalScoreGetCount(0, OptionCB.SelectedIndex), 50);
                for (int i = 2; i < dentalCount * 6 + 2; i += 6)
                {
                    FullSearchDataGrid.Columns[i].HeaderStyle = FindResource("ColumnHeaderAfterStyle") as Style;
                }
            }
            else
            {
                IDColumn.HeaderStyle = FindResource("ColumnIDHeaderAfterStyle") as Style;
                int dentalCount = Math.Min(IF.DentalScoreGetCount(0, OptionCB.SelectedIndex), 50);
                for (int i = 2; i < dentalCount * 6 + 2; i += 6)
                {
                    FullSearchDataGrid.Columns[i].HeaderStyle = FindResource("ColumnHeaderBeforeStyle") as Style;
                }
            }
        }

        /// <summary>
        /// オプションが変更された時の処理
        /// </summary>
        private void fullSearchOptionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInitialized)
                return;

            // Only the table is rebuilt here. The matching data and the view count list stay as
            // they are.
            makeTableData();

            // The delegate is set when a row is double-clicked, and the flag is true only while
            // that window is open.
            if (isIndividualOpen)
            {
                notifyOptionChangedToIndividual(OptionCB.SelectedIndex);
            }
        }

        /// <summary>
        /// 表示数が変更された時の処理
        /// </summary>
        private void viewCountChanged(object sender, SelectionChangedEventArgs e)
        {
            // The index is -1 when the view count list is empty, which happens when row 0 has no
            // candidates under the current option.
            if (!isInitialized || ViewCountCB.SelectedIndex == -1)
                return;

            int dentalCount = Math.Min(IF.DentalScoreGetCount(0, OptionCB.SelectedIndex), 50);
            // Entry index n means show n + 1 candidates. For example, index 2 gives 3 groups, so
            // columns 0 to 19 are visible: the two leading columns plus 3 × 6.
            int viewCount = ViewCountCB.SelectedIndex + 1;

            //列の設定
            for (int i = 0; i < FullSearchDataGrid.Columns.Count; i++)
            {
                // Everything is hidden first, so reducing the count hides groups that an earlier,
                // larger count had shown.
                FullSearchDataGrid.Columns[i].Visibility = Visibility.Hidden;
            }
            for (int i = 0; i < viewCount * 6 + 2; i++)
            {
                FullSearchDataGrid.Columns[i].Visibility = Visibility.Visible;
            }

            if (isIndividualOpen)
            {
                // Passes the index, not the count, matching what notifyIndividualViewCountChanged
                // expects on the way back.
                notifyViewCountChangedToIndividual(ViewCountCB.SelectedIndex);
            }
        }

        /// <summary>
        /// オプションに変更があった時の通知
        /// </summary>
        public void noticeIndividualOptionChanged(int optionIndex)
        {
            // Called by the individual window. The handler is then called directly so the table is
            // rebuilt even when the index did not change. Because isIndividualOpen is true, the
            // change is also passed back to the individual window.
            OptionCB.SelectedIndex = optionIndex;

            fullSearchOptionChanged(null, null);
        }

        /// <summary>
        /// 表示数に変更があった時の通知
        /// </summary>
        public void notifyIndividualViewCountChanged(int viewCountIndex)
        {
            // Same pattern as the option notice: set the index, then apply the column visibility
            // directly, which also forwards the index to the individual window.
            ViewCountCB.SelectedIndex = viewCountIndex;

            viewCountChanged(null, null);
        }

        /// <summary>
        /// 検索先の作成
        /// </summary>
        private void makeMatchingData()
        {
            var direction = DirectionCB.SelectedItem as SearchSettings.SearchDirection;
            // The selected direction object is handed to IF.MakeMatchingData. Everything read
            // afterwards through IF's DentalMatch and DentalScore calls comes after this call.
            IF.MakeMatchingData(direction);
            
            /////////////////////////////////////////////////////////////////////
            //表示個数のコンボボックス設定
            /////////////////////////////////////////////////////////////////////
            int viewCount = ViewCountCB.SelectedIndex;

            // The previous index is read before Clear so it can be restored after the list is
            // refilled.
            fullSearchViewCount.Clear();
            // The number of entries comes from row 0's candidate count under the current option,
            // capped at 50 to match the column groups. Entry i stands for showing i + 1
            // candidates.
            int dentalCount = Math.Min(IF.DentalScoreGetCount(0, OptionCB.SelectedIndex), 50);
            for (int i = 0; i < dentalCount; i++)
            {
                fullSearchViewCount.Add(new SearchSettings.SearchViewCount(i));
            }
            ViewCountCB.ItemsSource = fullSearchViewCount;
            // Keeps the previous choice if it still fits, otherwise selects the last entry. For
            // example, a previous index of 9 with only 4 candidates becomes 3. A count of 0 gives
            // -1, meaning no selection, which GetSetting and viewCountChanged both handle.
            if (dentalCount <= viewCount)
            {
                ViewCountCB.SelectedIndex = dentalCount - 1;
            }
            else
            {
                ViewCountCB.SelectedIndex = viewCount;
            }
        }

        /// <summary>
        /// テーブルの作成
        /// </summary>
        private void makeTableData()
        {
            // One table row is created per match entry.
            int DentalMatchCount			=IF.DentalMatchGetCount();				//ペア数取得取得
            // 選択中のコンボボックス備項目を取得
            int searchOption = (int)fullSearchOption[OptionCB.SelectedIndex].id;
            //現在数値の取得
            int selectedIndex = FullSearchDataGrid.SelectedIndex;
            //検索結果をクリアして、再設定する
            FullSearchResults.Clear();
            
            for (int i = 0; i < DentalMatchCount; i++)
            {
                //種類を取得
                string Kind = IF.DentalMatchGetKind(i);
                //検索元の検索IDを取得
                string SearchID = IF.DentalMatchGetExtID(i);
                //検索結果数を取得
                int DentalScoreCnt = Math.Min(IF.DentalScoreGetCount(i, searchOption), 50);
                //照合優先度を文字列として取得
                int Priority = IF.DentalScoreGetPriority(i, searchOption, false);

                List<SearchResult> searchResults = new List<SearchResult>();
                FullSearchResult fullSearchResult;

                for (int j = 0; j < DentalScoreCnt; j++)
                {
                    //照合IDを取得
                    string PairKind = IF.DentalScoreGetPairKind(i, searchOption, j);
                    //照合元の検索IDを取得
                    string UserID = IF.DentalScoreGetExtID(i, searchOption, j);
                    //検索数を文字列として取得
                    int _SearchCnt = IF.DentalScoreGetSearchCount(i, searchOption, j);
                    //完全一致数を文字列として取得
                    int _ExactMatchCnt = IF.DentalScoreGetExactCount(i, searchOption, j);
                    //完全修復＋欠損一致数を文字列として取得
                    int _RepairCnt = IF.DentalScoreGetRepairCount(i, searchOption, j);
                    //矛盾なし一致数を文字列として取得
                    int _NoContradictionCnt = IF.DentalScoreGetNoContradictionCount(i, searchOption, j);
                    //スコアを文字列として丸めて取得
                    double Score = IF.DentalScoreGetScore(i, searchOption, j);

                    //SearchCnt,ExactMatchCnt,AbsorptionCnt,NoContradictionCnt,Scoreをstringに置き換えて取得
                    SearchResult searchResult = new SearchResult(UserID, _SearchCnt.ToString(), _ExactMatchCnt.ToString(), _RepairCnt.ToString(), _NoContradictionCnt.ToString(), Score.ToString("0.0000"));
                    // All counts are stored as strings. The score is formatted to four decimals,
                    // so 0.87654 becomes "0.8765".
                    searchResults.Add(searchResult);
                }

                // The row keeps the source ID, the priority and its ranked candidates. The grid
                // binds to these through searchResults[i].
                fullSearchResult = new FullSearchResult(SearchID, Priority, searchResults);

                FullSearchResults.Add(fullSearchResult);
            }
            //現在の位置に再設定
            FullSearchDataGrid.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// 行選択時のイベント(ダブルクリック)
        /// 個別検索
        /// </summary>
        private void FullSearch_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //選択行がないときは何もしない
            if (FullSearchDataGrid.SelectedItem == null)
                return;

            // Closes any open individual window first, so at most one exists at a time.
            if (isIndividualOpen)
            {
                //開いてるときは閉じる。
                closeIndividual();
            }
            //選択行情報を渡す(ダブルクリック時に表示)
            var selectedFullSearchResult = (FullSearchResult)FullSearchDataGrid.SelectedItem;

            // Direction stays locked while an individual window is open. clearIndividualOpen,
            // passed to that window, unlocks it again.
            DirectionCB.IsEnabled = false;
            DirectionCB.Background = (SolidColorBrush)Application.Current.Resources["InactiveBrush"];

            // The new window gets the current settings, the selected row's userId, and three
            // callbacks so it can report its closing and its option and view count changes back
            // here.
            var individualSearch = new IndividualSearch(GetSetting(), selectedFullSearchResult.userId, clearIndividualOpen, noticeIndividualOptionChanged, notifyIndividualViewCountChanged);
            isIndividualOpen = true;
            // These delegates are the only link to the open window. They are used when reopening,
            // when this window closes, and when forwarding option and view count changes.
            closeIndividual = individualSearch.Close;
            notifyOptionChangedToIndividual = individualSearch.fullsearchOptionChanged;
            notifyViewCountChangedToIndividual = individualSearch.fullsearchViewCountChanged;
            // Show opens the window without blocking, so both windows stay usable at the same
            // time.
            individualSearch.Show();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////
        //サブルーチン

        /// <summary>
        /// 閉じるボタン(閉じる)
        /// </summary>
        private void closeBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the four IF clear calls before closing. Closing then raises FullSearch_Closing,
            // which also closes any open individual window.
            IF.DentalMatchClear();
            IF.MatchInfoClear();
            IF.ClearDentalChartList();
            IF.DentalChartBroClear();

            this.Close();
        }

        /// <summary>
        /// ソートされた時の処理(IDと照合優先度)
        /// </summary>
        private void fullSearchSorting(object sender, DataGridSortingEventArgs e)
        {
            //カラムのソートパスを取得
            var columnName = e.Column.SortMemberPath;
            // DataGrid raises Sorting before it applies the sort, so SortDirection still holds the
            // old value. Ascending now means the sort is turning descending, so ▼ is shown. The
            // same applies to the priority column below.
            if (columnName == "userId")
            {
                //IDのソート時、ヘッダーの矢印を更新して、照合優先度のヘッダーの矢印をクリア
                if (IDColumn.SortDirection == System.ComponentModel.ListSortDirection.Ascending)
                    IDColumn.Header = "  (▼)  ";
                else
                    IDColumn.Header = "  (▲)  ";
                // Sorting by one column clears the arrow on the other, because only one of them
                // sorts the grid at a time.
                priorityColumn.Header = "照合優先度( - )  ";
            }
            else
            {
                //照合優先度のソート時、ヘッダーの矢印を更新して、IDのヘッダーの矢印をクリア
                if (priorityColumn.SortDirection == System.ComponentModel.ListSortDirection.Ascending)
                    priorityColumn.Header = "照合優先度(▼)  ";
                else
                    priorityColumn.Header = "照合優先度(▲)  ";
                IDColumn.Header = "  ( - )  ";
            }
        }

        /// <summary>
        /// 個別検索の重複起動を防止するための開閉フラグを切り替える(個別検索画面から呼び出される)
        /// </summary>
        private void clearIndividualOpen()
        {
            // Invoked by the individual window through the delegate passed when it was opened. It
            // clears the flag and unlocks direction selection.
            isIndividualOpen = false;
            DirectionCB.IsEnabled = true;
            DirectionCB.Background = (SolidColorBrush)Application.Current.Resources["SelectedDataBrush"];
        }

        /// <summary>
        /// 全体検索画面を閉じる時に一緒に個別検索画面も閉じる
        /// </summary>
        private void FullSearch_Closing(object sender, CancelEventArgs e)
        {
            // Closes the individual window together with this one, for both the close button and
            // the window's own close.
            if (isIndividualOpen)
            {
                closeIndividual();
            }
        }
    }
}
