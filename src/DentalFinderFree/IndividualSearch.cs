/*
 * Shows one person's 32-tooth chart beside a ranked list of candidate charts, in two scroll-linked
 * grids and a panel of tooth icons. The constructor fills the direction, sort-option and row-count
 * boxes, builds one column per tooth in each grid, then loads the ID list and both tables. Only
 * then does it set isInitialized, so selection handlers do nothing until setup ends. Data comes
 * from calls on IF: makeMatchingData sizes the row-count choices, and makeTableData fills
 * targetPersonInfo (one row) and compareResultList. resetInformation or compareResultRowClicked
 * then turn a row's tooth strings into matchingStatus and redraw the icons. When opened with the
 * notify callbacks, the window skips its own matching step, forwards option and row-count changes
 * outward, and takes them back through fullsearchOptionChanged and fullsearchViewCountChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace DentalFinderFree
{
    /// <summary>
    /// IndividualSearch.xaml の相互作用ロジック
    /// </summary>
    public partial class IndividualSearch : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Set true only at the end of the constructor; every selection handler returns early while
        /// it is false, because setting ItemsSource and SelectedIndex during setup raises those
        /// handlers before the ID list and tables exist.
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// Callback given by the opener; when non-null the direction box is locked in the
        /// constructor and the callback runs when the window closes.
        /// </summary>
        private Action clearIndividualOpen;
        /// <summary>
        /// Handed to the opener so it can push a new sort option or row count into this window;
        /// they point at FullsearchOptionChanged and FullsearchViewCountChanged.
        /// </summary>
        public Action<int> fullsearchOptionChanged;
        public Action<int> fullsearchViewCountChanged;
        /// <summary>
        /// Outgoing callbacks, invoked with the new index when the user changes the sort option or
        /// row count here; a non-null option callback also marks the window as opened from a full
        /// search.
        /// </summary>
        public Action<int> notifyOptionChangedToFullsearch;
        public Action<int> notifyViewCountChangedToFullsearch;

        /// <summary>
        /// Sorted, de-duplicated IDs shown in searchSrcBox; each item's number is its position in
        /// that sorted order.
        /// </summary>
        private ObservableCollection<ComboBoxItemSource> individualIDSource = new ObservableCollection<ComboBoxItemSource>();
        /// <summary>
        /// Rows bound to compareResultTable, one per ranked candidate, never more than 50.
        /// </summary>
        private ObservableCollection<CompareResult> compareResultList { get; set; } = new ObservableCollection<CompareResult>();
        /// <summary>
        /// Holds the single row being searched from; resetInformation reads index 0, so
        /// makeTableData must have filled it before that call.
        /// </summary>
        private ObservableCollection<CompareResult> targetPersonInfo { get; set; } = new ObservableCollection<CompareResult>();
        /// <summary>
        /// Row-count choices; makeTableData takes the selected index plus one as the number of rows
        /// to load.
        /// </summary>
        private ObservableCollection<SearchSettings.SearchViewCount> displayedRowsSource = new ObservableCollection<SearchSettings.SearchViewCount>();

        /// <summary>
        /// One status per tooth, indices 0 to 31 in the same order as the grid columns and the
        /// icons drawn by updateToothIcon.
        /// </summary>
        private MatchingStatus[] matchingStatus { get; set; } = new MatchingStatus[32];
        private bool isFromFullSearch;
        /// <summary>
        /// Fixed backgrounds for the two ID boxes; which one is used depends on the direction and
        /// on whether the destination box shows the target or a candidate.
        /// </summary>
        Color beforeColor = Color.FromRgb(0xfe, 0xf2, 0xc6);
        Color afterColor = Color.FromRgb(0xff, 0xdd, 0xff);

        /// <summary>
        /// Kept in a field so the scroll link between the two grids lasts as long as the window;
        /// created in Window_ContentRendered.
        /// </summary>
        private DataGridScrollSynchronizer ScrollSynchronizer;

        public IndividualSearch(SearchSettings searchSettings, string extID,
            Action clrIndividualOpen = null, Action<int> notifyOptionChangedToFullsearch = null, Action<int> notifyViewCountChangedToFullsearch = null)
        {
            // Builds the window in a fixed order: choice boxes, matching data, tooth columns, then
            // ID list and tables, and finally the ID selection and icon panel. extID picks the
            // person shown first; searchSettings supplies the initial direction, option and row
            // count.
            InitializeComponent();

            clearIndividualOpen = clrIndividualOpen;
            fullsearchOptionChanged = new Action<int>(FullsearchOptionChanged);
            fullsearchViewCountChanged = new Action<int>(FullsearchViewCountChanged);
            this.notifyOptionChangedToFullsearch = notifyOptionChangedToFullsearch;
            this.notifyViewCountChangedToFullsearch = notifyViewCountChangedToFullsearch;


            targetPersonTable.ItemsSource = targetPersonInfo;
            compareResultTable.ItemsSource = compareResultList;

            {
                Collection<SearchSettings.SearchDirection> directions = new Collection<SearchSettings.SearchDirection>();
                directions.Add(new SearchSettings.SearchDirection(SearchSettings.SearchDirection.Direction.AliveToDead));
                directions.Add(new SearchSettings.SearchDirection(SearchSettings.SearchDirection.Direction.DeadToAlive));
                searchDirectinoBox.ItemsSource = directions;
            }

            if (clearIndividualOpen != null)   //単体検索のみ探す方向を固定する
            {
                searchDirectinoBox.IsEnabled = false;
                searchDirectinoBox.Background = (SolidColorBrush)System.Windows.Application.Current.Resources["InactiveBrush"];
            }

            {
                Collection<SearchSettings.SearchOption> sortItems = new Collection<SearchSettings.SearchOption>();
                sortItems.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Exact));
                sortItems.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Repair));
                sortItems.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Consistent));
                sortItems.Add(new SearchSettings.SearchOption(SearchSettings.SearchOption.Option.Score));
                sortItemBox.ItemsSource = sortItems;
                // Selecting here raises optionChanged, which returns at once because isInitialized
                // is still false.
                sortItemBox.SelectedIndex = (int)searchSettings.Option.id;
            }

            searchDirectinoBox.SelectedIndex = (int)searchSettings.Direction.id;
            isFromFullSearch = false;   //単体検索

            // A non-null option callback means a full-search opener, so makeMatchingData skips its
            // own matching step and closing leaves the match data in place.
            if (notifyOptionChangedToFullsearch != null)
            {
                isFromFullSearch = true;    //全数検索
            }

            // Must run before the row-count index is set below, because it fills that box's
            // ItemsSource; the box has no selection yet, so it ends at -1 until
            // searchSettings.ViewCount.id is applied.
            makeMatchingData(); // compareResultTable の作成

            // 表示する行数を決定する
            displayedRowsBox.SelectedIndex = searchSettings.ViewCount.id;

            //compareResultTableの初期化

            columnDetails det = new columnDetails();
            // One label per tooth column, indexed the same way as matchingStatus.
            det.columnsHeaders = new string[32];

            // Within each quadrant the number runs one way for index order: index 0 is labelled 8
            // and 7 is labelled 1, index 8 is 1 and 15 is 8, then 16 is 8 and 24 is 1.
            for (var i = 0; i < 8; i++)
            {
                det.columnsHeaders[i] = string.Format("右上{0}", 8 - i);
            }
            for (var i = 8; i < 16; i++)
            {
                det.columnsHeaders[i] = string.Format("左上{0}", i - 7);
            }
            for (var i = 16; i < 24; i++)
            {
                det.columnsHeaders[i] = string.Format("左下{0}", 24 - i);
            }
            for (var i = 24; i < 32; i++)
            {
                det.columnsHeaders[i] = string.Format("右下{0}", i - 23);
            }

            // Replaced by the direction switch below; it is the background of matching cells in
            // the compare grid.
            SolidColorBrush dbg = new System.Windows.Media.SolidColorBrush();

            SearchSettings.SearchDirection sCurrentDirection = (SearchSettings.SearchDirection)searchDirectinoBox.SelectedItem;

            // AliveToDead takes AfterDataBrush and DeadToAlive takes BeforeDataBrush.
            switch (sCurrentDirection.id)
            {
                case SearchSettings.SearchDirection.Direction.AliveToDead: // original       completement
                    dbg = (SolidColorBrush)System.Windows.Application.Current.Resources["AfterDataBrush"];
                    break;
                case SearchSettings.SearchDirection.Direction.DeadToAlive: // completement    original
                    dbg = (SolidColorBrush)System.Windows.Application.Current.Resources["BeforeDataBrush"];
                    break;
                default:
                    break;
            }
            SolidColorBrush sbg = (SolidColorBrush)System.Windows.Application.Current.Resources["SelectedDataBrush"];
            SolidColorBrush sfg = (SolidColorBrush)System.Windows.Application.Current.Resources["ForegroundBaseBrush"];
            Thickness tck = new Thickness(0, 0, 0, 0);

            // Each grid gets its own column object for every tooth; only the compare grid's copy
            // carries the highlight style.
            for (var m = 0; m < 32; m++)
            {
                System.Windows.Controls.DataGridTextColumn dgtc1 = newHorizonDataGridColumn(m, ref det);
                System.Windows.Controls.DataGridTextColumn dgtc2 = newHorizonDataGridColumn(m, ref det);
                targetPersonTable.Columns.Add(dgtc1);

                // Paints a compare cell with dbg when that row's IsMatching[m] is true.
                DataTrigger dt = new DataTrigger();
                dt.Binding = new Binding(string.Format("IsMatching[{0}]", m));
                dt.Value = true;
                dt.Setters.Add(new Setter(BackgroundProperty, dbg));
                dt.Setters.Add(new Setter(BorderThicknessProperty, tck));

                // Added after the data trigger, so a selected matching cell shows the selection
                // brushes, since later triggers in a style take precedence.
                Trigger tr = new Trigger();
                tr.Property = DataGridCell.IsSelectedProperty;
                tr.Value = true;
                tr.Setters.Add(new Setter(BackgroundProperty, sbg));
                tr.Setters.Add(new Setter(ForegroundProperty, sfg));
                tr.Setters.Add(new Setter(BorderThicknessProperty, tck));

                dgtc2.CellStyle = new System.Windows.Style(typeof(System.Windows.Controls.DataGridCell));
                dgtc2.CellStyle.Triggers.Add(dt);
                dgtc2.CellStyle.Triggers.Add(tr);

                compareResultTable.Columns.Add(dgtc2);
            }
            //行と列の初期化完了

            makePersonIDList();
            // Fills targetPersonInfo, which resetInformation at the end relies on; an ID not found
            // in the match data leaves the tables untouched.
            makeTableData(extID);   // targetPersonTabl の作成
            searchSrcBox.ItemsSource = individualIDSource;

            // Finds where extID sits in the sorted ID list so the combo box shows it; the loop
            // stops at the first equal name.
            int lastItemIndex = 0;
            for (; lastItemIndex < individualIDSource.Count; lastItemIndex++)
            {
                if (individualIDSource[lastItemIndex].ItemName == extID)
                {
                    break;
                }
            }

            // isInitialized is still false, so the resulting searchSrcChanged does not rebuild the
            // tables.
            searchSrcBox.SelectedIndex = lastItemIndex;

            // Index 0 is AliveToDead, the first entry added to the direction box.
            if (searchDirectinoBox.SelectedIndex == 0)
            {
                srcIDHeader.HeaderStyle = FindResource("IDHeaderAliveStyle") as Style;
                destIDHeader.HeaderStyle = FindResource("IDHeaderDeadStyle") as Style;
                srcExtID.Background = new SolidColorBrush(beforeColor);
                dstExtID.Background = new SolidColorBrush(beforeColor);
            }
            else
            {
                srcIDHeader.HeaderStyle = FindResource("IDHeaderDeadStyle") as Style;
                destIDHeader.HeaderStyle = FindResource("IDHeaderAliveStyle") as Style;
                srcExtID.Background = new SolidColorBrush(afterColor);
                dstExtID.Background = new SolidColorBrush(afterColor);
            }

            // matchingStatus still holds default values here; resetInformation below redraws the
            // icons from the target's chart.
            updateToothIcon();
            // Tooltips appear only for mismatched teeth after a candidate row is clicked, so all
            // 32 start hidden.
            for (var m = 0; m < 32; m++)
            {
                string target = "toolTip" + m.ToString();
                ToolTip tip = FindName(target) as System.Windows.Controls.ToolTip;
                tip.Visibility = System.Windows.Visibility.Hidden;
            }
            resetInformation();
            isInitialized = true;
        }

        /// <summary>
        /// Rebuilds a SearchSettings from the three boxes' current items so the opener can keep the
        /// user's choices; each box must have a selected item.
        /// </summary>
        public SearchSettings GetSetting()
        {
            var Direction = searchDirectinoBox.SelectedItem as SearchSettings.SearchDirection;
            var Option = sortItemBox.SelectedItem as SearchSettings.SearchOption;
            var ViewCount = displayedRowsBox.SelectedItem as SearchSettings.SearchViewCount;
            SearchSettings settings = new SearchSettings(Direction.id, Option.id, ViewCount.id);

            return settings;
        }

        /// <summary>
        /// Maps the 32 statuses to the named image controls: 0–7 to ur8…ur1, 8–15 to ul1…ul8, 16–23
        /// to lr8…lr1 and 24–31 to ll1…ll8.
        /// </summary>
        private void updateToothIcon()
        {
            ur8.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[0]), UriKind.Relative));
            ur7.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[1]), UriKind.Relative));
            ur6.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[2]), UriKind.Relative));
            ur5.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[3]), UriKind.Relative));
            ur4.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[4]), UriKind.Relative));
            ur3.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[5]), UriKind.Relative));
            ur2.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[6]), UriKind.Relative));
            ur1.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[7]), UriKind.Relative));

            ul1.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[8]), UriKind.Relative));
            ul2.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[9]), UriKind.Relative));
            ul3.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[10]), UriKind.Relative));
            ul4.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[11]), UriKind.Relative));
            ul5.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[12]), UriKind.Relative));
            ul6.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[13]), UriKind.Relative));
            ul7.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[14]), UriKind.Relative));
            ul8.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[15]), UriKind.Relative));

            lr8.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[16]), UriKind.Relative));
            lr7.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[17]), UriKind.Relative));
            lr6.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[18]), UriKind.Relative));
            lr5.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[19]), UriKind.Relative));
            lr4.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[20]), UriKind.Relative));
            lr3.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[21]), UriKind.Relative));
            lr2.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[22]), UriKind.Relative));
            lr1.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[23]), UriKind.Relative));

            ll1.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[24]), UriKind.Relative));
            ll2.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[25]), UriKind.Relative));
            ll3.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[26]), UriKind.Relative));
            ll4.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[27]), UriKind.Relative));
            ll5.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[28]), UriKind.Relative));
            ll6.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[29]), UriKind.Relative));
            ll7.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[30]), UriKind.Relative));
            ll8.Source = new BitmapImage(new Uri(DentalFinderFree.Utils.GetImagePath(matchingStatus[31]), UriKind.Relative));
        }

        /// <summary>
        /// Drops every "d" and "#" from each string and subtracts one; for example "d3" becomes 3,
        /// then status value 2. Needs at least 32 entries that are numeric after stripping, or
        /// int.Parse throws.
        /// </summary>
        private void SetMatchStatusFromStringChart(string[] toothInfo)
        {
            for (var i = 0; i < 32; i++)
            {
                var statusid = int.Parse(toothInfo[i].Replace("d", "").Replace("#", "")) - 1;
                matchingStatus[i] = (MatchingStatus)statusid;
            }
        }

        /// <summary>
        /// Shows the target's own chart: both ID boxes get its ID, its tooth strings become
        /// matchingStatus, the icons are redrawn and the legend switches to plain tooth-state text.
        /// </summary>
        private void resetInformation()
        {
            srcExtID.Text = targetPersonInfo[0].ID;
            dstExtID.Text = targetPersonInfo[0].ID;

            if (searchDirectinoBox.SelectedIndex == 0)
            {
                dstExtID.Background = new SolidColorBrush(beforeColor);
            }
            else
            {
                dstExtID.Background = new SolidColorBrush(afterColor);
            }

            string[] toothInfo = targetPersonInfo[0].ToothData;
            SetMatchStatusFromStringChart(toothInfo);
            updateToothIcon();
            showSelfDescription();
        }

        /// <summary>
        /// A click with no current row (index -1) is ignored; otherwise the panel returns to the
        /// target's chart.
        /// </summary>
        void targetPersonRowClicked(object sender, EventArgs e)
        {
            var rowIndex = targetPersonTable.Items.IndexOf(targetPersonTable.CurrentItem);
            if (rowIndex < 0)
            {
                return;
            }

            resetInformation();
        }

        /// <summary>
        /// With no current row all tooltips are hidden; otherwise the icon panel shows the clicked
        /// candidate against the target.
        /// </summary>
        void compareResultRowClicked(object sender, EventArgs e)
        {
            var rowIndex = compareResultTable.Items.IndexOf(compareResultTable.CurrentItem);

            if (rowIndex < 0)
            {
                for (var m = 0; m < 32; m++)
                {
                    string target = "toolTip" + m.ToString();
                    ToolTip tip = FindName(target) as System.Windows.Controls.ToolTip;
                    tip.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                // The destination box takes the opposite colour from the one resetInformation
                // gives it, showing it now holds a candidate.
                if (searchDirectinoBox.SelectedIndex == 0)
                {
                    dstExtID.Background = new SolidColorBrush(afterColor);
                }
                else
                {
                    dstExtID.Background = new SolidColorBrush(beforeColor);
                }
                dstExtID.Text = compareResultList[rowIndex].ID;
                string[] tip = compareResultList[rowIndex].ToothData;
                bool[] isMatch = compareResultList[rowIndex].IsMatching;
                string[] modified = new string[32];

                // Written as the status number plus one because SetMatchStatusFromStringChart
                // subtracts one, so this string parses back to MatchingStatus.MisMatch.
                string nonMatched = ((int)MatchingStatus.MisMatch + 1).ToString();

                for (var i = 0; i < 32; i++)
                {
                    string target = "toolTip" + i.ToString();
                    ToolTip upper = FindName(target) as System.Windows.Controls.ToolTip;
                    // Matched teeth keep the candidate's code; mismatched ones get nonMatched and
                    // a visible tooltip with the target's code and the candidate's code, separated
                    // by a colon.
                    if (isMatch[i])
                    {
                        modified[i] = tip[i];
                        upper.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        modified[i] = nonMatched;
                        upper.Visibility = System.Windows.Visibility.Visible;
                        upper.Content = "不一致" + targetPersonInfo[0].ToothData[i] + ":" + tip[i];
                    }
                }
                SetMatchStatusFromStringChart(modified);
                updateToothIcon();
                showMatchingDescription();
            }
        }

        /*
         * 与えられた探索方向をもとに探索を行い、
         * MatchInfoに結果を格納する
         */
        private void makeMatchingData()
        {
            // Under a full search the opener supplies the matching data, so only a standalone
            // window calls IF.MakeMatchingData for the selected direction.
            if (!isFromFullSearch) // DentalInfo から Match データを作成 -> 単体検索
            {
                var Direction = searchDirectinoBox.SelectedItem as SearchSettings.SearchDirection;
                IF.MakeMatchingData(Direction);
            }

            // 表示する行数の選択肢を決定してUIを更新
            var selecetedViewCount = displayedRowsBox.SelectedIndex;

            displayedRowsSource.Clear();

            // The candidate count is read with index 0 and the current sort option, capped at 50;
            // 120 candidates give 50 choices, 7 give 7.
            int itemCount = System.Math.Min(IF.DentalScoreGetCount(0, sortItemBox.SelectedIndex), 50);

            for (var i = 0; i < itemCount; i++)
            {
                displayedRowsSource.Add(new SearchSettings.SearchViewCount(i));
            }

            displayedRowsBox.ItemsSource = displayedRowsSource;

            // Keeps the previous selection when it still exists, else picks the last choice: a
            // previous index 30 with 20 choices selects 19, and zero choices leave -1.
            if (itemCount > selecetedViewCount)
            {
                displayedRowsBox.SelectedIndex = selecetedViewCount;
            }
            else
            {
                displayedRowsBox.SelectedIndex = itemCount - 1;
            }

        }

        /// <summary>
        /// Refills IF's chart list with isAlive false only for DeadToAlive, then reads one ID per
        /// index up to the DentalMatchGetCount total. The HashSet drops duplicates and the list is
        /// sorted before the items are numbered.
        /// </summary>
        private void makePersonIDList()
        {
            individualIDSource.Clear();
            int patientCount = IF.DentalMatchGetCount();
            var searchDirection = (SearchSettings.SearchDirection)searchDirectinoBox.SelectedItem;
            var isAlive = true;

            if (searchDirection.id == SearchSettings.SearchDirection.Direction.DeadToAlive)
            {
                isAlive = false; // 検索方向が逆 -> KindはAMでない
            }

            IF.ClearDentalChartList();
            IF.MakeDentalChartList(isAlive);

            var extIdSet = new HashSet<string>();
            for (var i = 0; i < patientCount; i++)
            {
                var extID = IF.DentalChartGetExtID(i);
                extIdSet.Add(extID);
            }

            var extIdList = extIdSet.ToList();
            extIdList.Sort();

            for (var i = 0; i < extIdList.Count; i++)
            {
                individualIDSource.Add(new ComboBoxItemSource(i, extIdList[i]));
            }

            // Needs at least one ID; an empty list makes index 0 throw.
            searchSrcBox.Text = individualIDSource[0].ItemName;
        }

        /// <summary>
        /// Finds the first match record whose ID equals extID, wraps its chart as the single target
        /// row, then adds candidate rows in rank order for the current sort option. An unknown ID
        /// returns early with both tables unchanged.
        /// </summary>
        private void makeTableData(string extID)
        {
            int patientCount = IF.DentalMatchGetCount(); // 参照元患者総数

            var patientMatchID = -1;

            for (var i = 0; i < patientCount; i++)
            {
                var itemExtID = IF.DentalMatchGetExtID(i);
                if (extID == itemExtID)
                {
                    patientMatchID = i;
                    break;
                }
            }

            if (patientMatchID < 0)
                return;

            var patientChart = IF.DentalMatchGetChart(patientMatchID);
            var patientPresent = IF.DentalMatchGetPresent(patientMatchID);
            var patientCKind = IF.DentalMatchGetCKind(patientMatchID);
            // The sex value arrives as a string, is parsed to a number and cast to Gender; a
            // non-numeric value throws.
            var patientSex = (Gender)int.Parse(IF.DentalMatchGetSex(patientMatchID));
            var patientExtID = IF.DentalMatchGetExtID(patientMatchID);
            // The last argument is a string of 32 '0' characters, one per tooth.
            var key = new ToothInfo(patientExtID, string.Empty, patientChart, patientPresent, patientCKind, new string('0', 32));

            targetPersonInfo.Clear();
            targetPersonInfo.Add(new CompareResult(key));

            var option = (SearchSettings.SearchOption)sortItemBox.SelectedItem;
            var optionId = (int)option.id;

            // Selected row-count index plus one, capped at 50: index 9 loads 10 rows, and index -1
            // loads none.
            var rowIndex = displayedRowsBox.SelectedIndex + 1;
            var itemCount = System.Math.Min(rowIndex, 50); // 取得件数

            compareResultList.Clear();

            // Every rank i is read through the same patientMatchID and optionId, so row order
            // follows the ranking for the chosen option.
            for (var i = 0; i < itemCount; i++)
            {
                var matchingExtID = IF.DentalScoreGetExtID(patientMatchID, optionId, i);
                var matchingSex = (Gender)int.Parse(IF.DentalScoreGetSex(patientMatchID, optionId, i));
                var isSexMatching = patientSex == Gender.Unknown || matchingSex == Gender.Unknown || patientSex == matchingSex;

                var searchCount = IF.DentalScoreGetSearchCount(patientMatchID, optionId, i);
                var exactCount = IF.DentalScoreGetExactCount(patientMatchID, optionId, i);
                var repairCount = IF.DentalScoreGetRepairCount(patientMatchID, optionId, i);
                var consistentCount = IF.DentalScoreGetNoContradictionCount(patientMatchID, optionId, i);
                var score = IF.DentalScoreGetScore(patientMatchID, optionId, i);

                var matchingChart = IF.DentalScoreGetChart(patientMatchID, optionId, i);
                var matchingPresent = IF.DentalScoreGetPresent(patientMatchID, optionId, i);
                var matchingCKind = IF.DentalScoreGetCKind(patientMatchID, optionId, i);
                var toothInfo = new ToothInfo(matchingExtID, string.Empty, matchingChart, matchingPresent, matchingCKind, new string('0', 32));

                // Each candidate is compared against the target key before its row is created.
                toothInfo.CompareWith(key);
                compareResultList.Add(new CompareResult(toothInfo, searchCount, exactCount, repairCount, consistentCount, score));
            }
        }

        /// <summary>
        /// Clears the ID list and sets only the source header for the new direction;
        /// searchDirectionChanged then refills the list and sets both headers.
        /// </summary>
        private void createIndividualList()
        {
            individualIDSource.Clear();
            var searchDirection = (SearchSettings.SearchDirection)searchDirectinoBox.SelectedItem;

            switch (searchDirection.id)
            {
                case SearchSettings.SearchDirection.Direction.AliveToDead:
                    srcIDHeader.HeaderStyle = FindResource("IDHeaderAliveStyle") as Style;
                    break;
                case SearchSettings.SearchDirection.Direction.DeadToAlive:
                    srcIDHeader.HeaderStyle = FindResource("IDHeaderDeadStyle") as Style;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Legend for a plain chart; the six entries must stay in the slot order showDescriptin
        /// uses.
        /// </summary>
        private void showSelfDescription()
        {
            string[] description = new string[] { "歯あり", "健全歯、齲蝕歯", "金属による部分修復", "全部修復", "C4、欠損", "情報なし" };
            ToothStatus[] statuses = new ToothStatus[] { ToothStatus.Exist, ToothStatus.Sound, ToothStatus.Crown, ToothStatus.Filling, ToothStatus.Missing, ToothStatus.NoInfo };
            string[] iconPath = statuses.Select(x => DentalFinderFree.Utils.GetIconPath(x)).ToArray();
            showDescriptin(description, iconPath);
        }
        /// <summary>
        /// Legend for a comparison, using the same six slots, with the last one standing for
        /// MisMatch.
        /// </summary>
        private void showMatchingDescription()
        {
            string[] description = new string[] { "歯ありで一致", "健全歯、齲蝕歯で一致", "金属による部分修復で一致", "全部修復で一致", "C4、欠損で一致", "不一致または情報なしで一致" };
            MatchingStatus[] statuses = new MatchingStatus[] { MatchingStatus.Exist, MatchingStatus.Sound, MatchingStatus.Crown, MatchingStatus.Filling, MatchingStatus.Missing, MatchingStatus.MisMatch };
            string[] iconPath = statuses.Select(x => DentalFinderFree.Utils.GetIconPath(x)).ToArray();
            showDescriptin(description, iconPath);
        }

        /// <summary>
        /// Fills the six legend slots by position, so both arrays need at least six entries in the
        /// order Exist, Sound, Crown, Filling, Missing, NoInfo.
        /// </summary>
        private void showDescriptin(string[] description, string[] iconPath)
        {
            ExistDescription.Text = description[0];
            SoundDescription.Text = description[1];
            CrownDescription.Text = description[2];
            FillingDescription.Text = description[3];
            MissingDescription.Text = description[4];
            NoInfoDescription.Text = description[5];

            ExistIcon.Source = new BitmapImage(new Uri(iconPath[0], UriKind.Relative));
            SoundIcon.Source = new BitmapImage(new Uri(iconPath[1], UriKind.Relative));
            CrownIcon.Source = new BitmapImage(new Uri(iconPath[2], UriKind.Relative));
            FillingIcon.Source = new BitmapImage(new Uri(iconPath[3], UriKind.Relative));
            MissingIcon.Source = new BitmapImage(new Uri(iconPath[4], UriKind.Relative));
            NoInfoIcon.Source = new BitmapImage(new Uri(iconPath[5], UriKind.Relative));
        }

        /// <summary>
        /// A new ID rebuilds both tables for it and resets the panel; with no selection the first
        /// ID is used.
        /// </summary>
        private void searchSrcChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInitialized)
            {
                return;
            }

            var itemIndex = searchSrcBox.SelectedIndex;

            if (individualIDSource.Count <= 0)
            {
                // 個人IDのリストが空であれば抜ける
                return;
            }

            if (itemIndex < 0)
            {
                itemIndex = 0;
            }

            var selectedItemName = individualIDSource[itemIndex].ItemName;
            makeTableData(selectedItemName);
            resetInformation();
        }

        /// <summary>
        /// Redoes everything in order: matching data, then the ID list for the new direction, then
        /// the tables for the first ID, so the earlier ID selection is not kept.
        /// </summary>
        private void searchDirectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInitialized)
            {
                return;
            }

            createIndividualList();
            makeMatchingData();
            makePersonIDList();
            // The ID list must not be empty here, or index 0 throws.
            var selectedItemName = individualIDSource[0].ItemName;
            makeTableData(selectedItemName);
            if (searchDirectinoBox.SelectedIndex == 0)
            {
                srcIDHeader.HeaderStyle = FindResource("IDHeaderAliveStyle") as Style;
                destIDHeader.HeaderStyle = FindResource("IDHeaderDeadStyle") as Style;
                srcExtID.Background = new SolidColorBrush(beforeColor);
                dstExtID.Background = new SolidColorBrush(afterColor);
            }
            else
            {
                srcIDHeader.HeaderStyle = FindResource("IDHeaderDeadStyle") as Style;
                destIDHeader.HeaderStyle = FindResource("IDHeaderAliveStyle") as Style;
                srcExtID.Background = new SolidColorBrush(afterColor);
                dstExtID.Background = new SolidColorBrush(beforeColor);
            }
            resetInformation();
        }

        /// <summary>
        /// Rebuilds the tables for the new sort option, then passes the index to a full-search
        /// opener if there is one.
        /// </summary>
        private void optionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInitialized)
            {
                return;   
            }
            // optionChangedTable indexes the ID list with this value, so a negative index has to
            // stop here.
            if (searchSrcBox.SelectedIndex < 0)  //側定データ取り出し → 誤クリック防止
            {
                return;
            }

            optionChangedTable();

            if (notifyOptionChangedToFullsearch == null)   //全数検索の時に単体検索の索引変更時に全数検索の索引も更新。
            {
                return;
            }

            notifyOptionChangedToFullsearch.Invoke(sortItemBox.SelectedIndex);
        }

        /// <summary>
        /// Reloads both tables for the selected ID and returns the panel to the target's chart;
        /// callers must make sure searchSrcBox has a selection.
        /// </summary>
        private void optionChangedTable()
        {
            var selectedItemName = individualIDSource[searchSrcBox.SelectedIndex].ItemName;
            makeTableData(selectedItemName);
            resetInformation();
        }

        /// <summary>
        /// Rebuilds the compare table with the new row count, then passes the index to a
        /// full-search opener if there is one.
        /// </summary>
        private void viewCountChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInitialized)
            {
                return;
            }
            viewCountChangedTable();

            if (notifyViewCountChangedToFullsearch == null)   //全数検索の時に単体検索の索引変更時に全数検索の索引も更新。
            {
                return;
            }

            notifyViewCountChangedToFullsearch.Invoke(displayedRowsBox.SelectedIndex);
        }

        /// <summary>
        /// Rebuilds the compare table for the selected ID while trying to keep the same selected
        /// row; if the grid has no selected row afterwards, the panel returns to the target's
        /// chart.
        /// </summary>
        private void viewCountChangedTable()
        {
            var selectedItem = (ComboBoxItemSource)searchSrcBox.SelectedItem;

            if (selectedItem == null)
            {
                return;
            }
            var col = compareResultTable.SelectedIndex;
            var name = selectedItem.ItemName;

            // 個人IDを指定して整合表の更新を行う
            makeTableData(name);

            compareResultTable.SelectedIndex = col;
            if (compareResultTable.SelectedIndex < 0)
            {
                resetInformation();
            }
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Called through fullsearchOptionChanged; sets the option box and reloads the tables
        /// directly.
        /// </summary>
        void FullsearchOptionChanged(int index) //全数検索の索引変更時に単体検索の索引も変更される
        {
            sortItemBox.SelectedIndex = index;
            optionChangedTable();
        }

        /// <summary>
        /// Called through fullsearchViewCountChanged; sets the row-count box and rebuilds the
        /// compare table directly.
        /// </summary>
        void FullsearchViewCountChanged(int index)
        {
            displayedRowsBox.SelectedIndex = index;
            viewCountChangedTable();
        }

        /// <summary>
        /// A standalone window clears the match data it built; the chart lists are cleared in every
        /// case, and the opener's callback runs last.
        /// </summary>
        private void individualSearch_Closing(object sender, CancelEventArgs e)
        {
            if (!isFromFullSearch)
            {
                IF.DentalMatchClear();
                IF.MatchInfoClear();
            }
            IF.ClearDentalChartList();
            IF.DentalChartBroClear();
            if (clearIndividualOpen != null)
            {
                clearIndividualOpen();
            }
        }

        /// <summary>
        /// Links the two grids' scrolling only once the window content has rendered.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            List<DataGrid> dataGrids = new List<DataGrid>();
            dataGrids.Add(compareResultTable);
            dataGrids.Add(targetPersonTable);
            ScrollSynchronizer = new DataGridScrollSynchronizer(dataGrids, SynchronizeDirection.Both);
        }

        /// <summary>
        /// Gets the row container, then the first DataGridCellsPresenter under it, then the cell by
        /// column index; returns null when the grid is empty or any step finds no container.
        /// </summary>
        public DataGridCell GetDataGridCell(DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            if (dataGrid.Items == null || dataGrid.Items.IsEmpty)
            {
                return null;
            }
            DataGridRow row = GetDataGridRow(dataGrid, rowIndex);
            if (row == null)
            {
                return null;
            }
            var presenter = GetVisualChild<DataGridCellsPresenter>(row);
            if (presenter == null)
            {
                return null;
            }

            var generator = presenter.ItemContainerGenerator;
            DataGridCell cell = generator.ContainerFromIndex(columnIndex) as DataGridCell;
            if (cell == null)
            {
                return null;
            }
            return cell;
        }

        /// <summary>
        /// Returns the row container for an item index. A row not yet created is realized by
        /// updating layout and scrolling to it, which moves the grid's view as a side effect.
        /// </summary>
        public DataGridRow GetDataGridRow(DataGrid dataGrid, int index)
        {
            if (dataGrid.Items == null || dataGrid.Items.IsEmpty)
            {
                return null;
            }
            var generator = dataGrid.ItemContainerGenerator;
            var row = generator.ContainerFromIndex(index) as DataGridRow;
            if (row == null)
            {
                //DataGrid では未実表示の row に対して GetDataGridRow が null が返る Bug が有る
                //強制的に Update と仮想表示更新を行い回避
                dataGrid.UpdateLayout();
                //null が返った row の位置までスクロールしてやる事で回避
                var item = dataGrid.Items[index];
                dataGrid.ScrollIntoView(item);
                row = generator.ContainerFromIndex(index) as DataGridRow;
            }
            return row;
        }

        /// <summary>
        /// Depth-first search that checks each child before descending into it, returning the first
        /// Visual of type T or null when none exists.
        /// </summary>
        private T GetVisualChild<T>(Visual parent) where T : Visual
        {
            var child = default(T);
            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child != null)
                {
                    break;
                }
                child = GetVisualChild<T>(v);
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }


        /// <summary>
        /// Creates an unsortable text column 80 wide, bound to ToothData[i] and headed by the i-th
        /// label; rows must expose ToothData with at least 32 entries.
        /// </summary>
        private System.Windows.Controls.DataGridTextColumn newHorizonDataGridColumn(int i, ref columnDetails columnInfo)
        {
            System.Windows.Controls.DataGridTextColumn dgtc = new System.Windows.Controls.DataGridTextColumn();
            dgtc.Width = 80;
            dgtc.Binding = new System.Windows.Data.Binding(string.Format("ToothData[{0}]", i));
            dgtc.CanUserSort = false;
            dgtc.ElementStyle = FindResource("TextBlockCenterStyle") as System.Windows.Style;
            dgtc.Header = columnInfo.columnsHeaders[i];

            return dgtc;
        }
        /// <summary>
        /// Carries the 32 header labels into newHorizonDataGridColumn.
        /// </summary>
        struct columnDetails
        {
            public string[] columnsHeaders;
        }

    }

}
