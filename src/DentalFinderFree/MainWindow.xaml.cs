/*
 * Main screen that lists the registered records of the side chosen by the alive/dead buttons and
 * opens the other screens. On construction it points IF at the program folder and reads the
 * project data. Later it rebuilds the list after each edit, passes one shared SearchSettings from
 * search dialog to search dialog, and calls IF.SaveDataBase on close. Wherever IF.GetErrorID is
 * nonzero or DoModifyDentalData fails, the error number goes through DataBaseError.GetErrorMessage
 * into an OK-only PopupDialog.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using MahApps.Metro.Controls;

namespace DentalFinderFree
{
    /// <summary>
    /// 画面：メイン(生前・死後の登録一覧と各画面の起動)
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// ID_WAR_MODIFYNOSELECT
        /// </summary>
        const string ID_WAR_MODIFYNOSELECT = "データが選択されていません。";

        /// <summary>
        /// 選択中の側の登録一覧(Id:番号 ItemName:ID)
        /// </summary>
        private ObservableCollection<ComboBoxItemSource> records = new ObservableCollection<ComboBoxItemSource>();

        /// <summary>
        /// 検索条件(検索画面を閉じたときの条件を次の検索に引き継ぐ)
        /// </summary>
        private SearchSettings searchSettings = new SearchSettings(SearchSettings.SearchDirection.Direction.AliveToDead, SearchSettings.SearchOption.Option.Exact, 0);

        public MainWindow()
        {
            InitializeComponent();
            // 設定ファイルとデータファイルはプログラムのフォルダに置く
            IF.SetProjectPath(AppDomain.CurrentDomain.BaseDirectory);
            IF.ReadProjectData();
            if (IF.GetErrorID() != 0)
            {
                showDataBaseError();
            }
            // The list is bound once to this collection; makeRecordList clears and refills it in
            // place, so the binding never has to be reset.
            RecordList.ItemsSource = records;
            // KindChanged で一覧を作る
            AliveButton.IsChecked = true;
        }

        /// <summary>
        /// IsChecked is a nullable bool, so an unset (null) state counts as the dead side, the same
        /// as false.
        /// </summary>
        private bool isAlive
        {
            get { return AliveButton.IsChecked == true; }
        }

        /// <summary>
        /// Asks IF to build the list for the current side, then copies each entry's number and
        /// external ID by index from 0 to count - 1.
        /// </summary>
        private void makeRecordList()
        {
            records.Clear();
            IF.MakeDentalChartList(isAlive);
            int count = IF.GetDentalChartListCount();
            for (int i = 0; i < count; i++)
            {
                // int.Parse throws if an entry's number is not plain integer text; the tests read
                // numbers such as "1".
                records.Add(new ComboBoxItemSource(int.Parse(IF.DentalChartGetID(i)), IF.DentalChartGetExtID(i)));
            }
        }

        private void KindChanged(object sender, RoutedEventArgs e)
        {
            makeRecordList();
        }

        /// <summary>
        /// 新規登録
        /// </summary>
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            editRecord(-1);
        }

        /// <summary>
        /// 修正
        /// </summary>
        private void ModifyButton_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItemSource record = selectedRecord();
            if (record == null)
            {
                return;
            }
            editRecord(record.Id);
        }

        /// <summary>
        /// 入力画面で保存された記録をデータベースに書き込む
        /// </summary>
        private void editRecord(int number)
        {
            // New records pass -1 and modifications pass the selected record's Id; the dialog is
            // modal and owned by this window.
            PersonalInfo personalInfo = new PersonalInfo(isAlive, number);
            personalInfo.Owner = this;
            personalInfo.ShowDialog();
            // && short-circuits, so DoModifyDentalData runs only when the dialog returned OK. The
            // list is rebuilt whatever the result.
            if (personalInfo.Result == eDialogRet.OK && !IF.DoModifyDentalData())
            {
                showDataBaseError();
            }
            makeRecordList();
        }

        /// <summary>
        /// 全体検索
        /// </summary>
        private void FullSearchButton_Click(object sender, RoutedEventArgs e)
        {
            FullSearch fullSearch = new FullSearch(searchSettings);
            fullSearch.ShowDialog();
            // 候補がないときは表示数が選ばれていないので、前の条件を残す
            if (fullSearch.ViewCountCB.SelectedItem != null)
            {
                searchSettings = fullSearch.GetSetting();
            }
        }

        /// <summary>
        /// 単体検索(選択中の記録を、選択中の側から他方の側へ)
        /// </summary>
        private void IndividualSearchButton_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItemSource record = selectedRecord();
            if (record == null)
            {
                return;
            }
            // The search always runs from the side currently shown toward the other one. Only the
            // option and view count are taken over from the stored settings, and the record's
            // external ID is passed as the search key.
            SearchSettings.SearchDirection.Direction direction = isAlive ? SearchSettings.SearchDirection.Direction.AliveToDead : SearchSettings.SearchDirection.Direction.DeadToAlive;
            IndividualSearch individualSearch = new IndividualSearch(new SearchSettings(direction, searchSettings.Option.id, searchSettings.ViewCount.id), record.ItemName);
            individualSearch.ShowDialog();
            if (individualSearch.displayedRowsBox.SelectedItem != null)
            {
                // The stored settings then carry this dialog's direction, which becomes the
                // starting direction of the next full search as well.
                searchSettings = individualSearch.GetSetting();
            }
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            About about = new About();
            about.Owner = this;
            about.ShowDialog();
        }

        /// <summary>
        /// 終了時にデータベースを保存する
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            IF.SaveDataBase();
            if (IF.GetErrorID() != 0)
            {
                showDataBaseError();
            }
        }

        /// <summary>
        /// 選択中の記録(未選択ならその旨を表示して null)
        /// </summary>
        private ComboBoxItemSource selectedRecord()
        {
            // The as cast yields null both when nothing is selected and when the selected item is
            // not a ComboBoxItemSource.
            ComboBoxItemSource record = RecordList.SelectedItem as ComboBoxItemSource;
            if (record == null)
            {
                showMessage(ID_WAR_MODIFYNOSELECT);
            }
            return record;
        }

        private void showDataBaseError()
        {
            showMessage(DataBaseError.GetErrorMessage(IF.GetErrorID()));
        }

        private void showMessage(string message)
        {
            // Messages use an OK-only dialog with OK as the default button; the button pressed is
            // not read.
            PopupDialog dialog = new PopupDialog(eDialogType.OK, message, eDialogRet.OK);
            dialog.ShowDialog();
        }
    }
}
