/*
 * Runs a dialog that creates or edits one dental chart record, either for a living person or a
 * post-mortem case. The record holds a two-part ID, personal fields and a 32-tooth chart with a
 * status, a bridge flag and a child-tooth flag per tooth. The constructor reads existing IDs,
 * places and, when editing, the stored record through the static IF interface. It fills the
 * controls and three 32-slot arrays that share one quadrant order, then paints the chart. Mouse
 * handlers change those arrays and repaint, and the nested BindingData carries the tooth-number
 * labels to the XAML. Saving validates with checkInputData, copies everything into IF's temporary
 * record with setPersonalData and sets Result to OK; cancelling or closing asks first, and
 * isWindowAlive stops the close handler from asking twice.
 */
namespace DentalFinderFree
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Interaction logic for PersonalInfo.xaml
    /// </summary>
    public partial class PersonalInfo
    {
        /// <summary>
        /// Holds the label texts for teeth numbered 1 to 5 in each of the four quadrants, 20 in
        /// all. The window uses one instance as its DataContext, and setChildSymbol writes to these
        /// properties so the bound labels switch between a number and a letter.
        /// </summary>
        public class BindingData : INotifyPropertyChanged
        {
            /// <summary>
            /// Assigns the field and then always raises PropertyChanged, even when the new value
            /// equals the old one. CallerMemberName fills in the calling property's name, for
            /// example "Child_UR3", so the binding that listens on that name refreshes.
            /// </summary>
            private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
            {
                field = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Each backing field starts empty, but the constructor below overwrites it with its
            /// tooth number before any binding reads it.
            /// </summary>
            private string child_UR5 = string.Empty;
            public string Child_UR5 { get { return this.child_UR5; } set { SetProperty(ref this.child_UR5, value); } }
            private string child_UR4 = string.Empty;
            public string Child_UR4 { get { return this.child_UR4; } set { SetProperty(ref this.child_UR4, value); } }
            private string child_UR3 = string.Empty;
            public string Child_UR3 { get { return this.child_UR3; } set { SetProperty(ref this.child_UR3, value); } }
            private string child_UR2 = string.Empty;
            public string Child_UR2 { get { return this.child_UR2; } set { SetProperty(ref this.child_UR2, value); } }
            private string child_UR1 = string.Empty;
            public string Child_UR1 { get { return this.child_UR1; } set { SetProperty(ref this.child_UR1, value); } }
            private string child_UL5 = string.Empty;
            public string Child_UL5 { get { return this.child_UL5; } set { SetProperty(ref this.child_UL5, value); } }
            private string child_UL4 = string.Empty;
            public string Child_UL4 { get { return this.child_UL4; } set { SetProperty(ref this.child_UL4, value); } }
            private string child_UL3 = string.Empty;
            public string Child_UL3 { get { return this.child_UL3; } set { SetProperty(ref this.child_UL3, value); } }
            private string child_UL2 = string.Empty;
            public string Child_UL2 { get { return this.child_UL2; } set { SetProperty(ref this.child_UL2, value); } }
            private string child_UL1 = string.Empty;
            public string Child_UL1 { get { return this.child_UL1; } set { SetProperty(ref this.child_UL1, value); } }
            private string child_LR5 = string.Empty;
            public string Child_LR5 { get { return this.child_LR5; } set { SetProperty(ref this.child_LR5, value); } }
            private string child_LR4 = string.Empty;
            public string Child_LR4 { get { return this.child_LR4; } set { SetProperty(ref this.child_LR4, value); } }
            private string child_LR3 = string.Empty;
            public string Child_LR3 { get { return this.child_LR3; } set { SetProperty(ref this.child_LR3, value); } }
            private string child_LR2 = string.Empty;
            public string Child_LR2 { get { return this.child_LR2; } set { SetProperty(ref this.child_LR2, value); } }
            private string child_LR1 = string.Empty;
            public string Child_LR1 { get { return this.child_LR1; } set { SetProperty(ref this.child_LR1, value); } }
            private string child_LL5 = string.Empty;
            public string Child_LL5 { get { return this.child_LL5; } set { SetProperty(ref this.child_LL5, value); } }
            private string child_LL4 = string.Empty;
            public string Child_LL4 { get { return this.child_LL4; } set { SetProperty(ref this.child_LL4, value); } }
            private string child_LL3 = string.Empty;
            public string Child_LL3 { get { return this.child_LL3; } set { SetProperty(ref this.child_LL3, value); } }
            private string child_LL2 = string.Empty;
            public string Child_LL2 { get { return this.child_LL2; } set { SetProperty(ref this.child_LL2, value); } }
            private string child_LL1 = string.Empty;
            public string Child_LL1 { get { return this.child_LL1; } set { SetProperty(ref this.child_LL1, value); } }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Writes the fields directly rather than through the properties, so no PropertyChanged
            /// fires here. Every label therefore starts out showing its tooth number, 1 to 5, until
            /// a loaded record or a click switches it to a letter.
            /// </summary>
            public BindingData()
            {
                child_LL1 = "1";
                child_LL2 = "2";
                child_LL3 = "3";
                child_LL4 = "4";
                child_LL5 = "5";
                child_LR1 = "1";
                child_LR2 = "2";
                child_LR3 = "3";
                child_LR4 = "4";
                child_LR5 = "5";
                child_UL1 = "1";
                child_UL2 = "2";
                child_UL3 = "3";
                child_UL4 = "4";
                child_UL5 = "5";
                child_UR1 = "1";
                child_UR2 = "2";
                child_UR3 = "3";
                child_UR4 = "4";
                child_UR5 = "5";
            }
        }

        /// <summary>
        /// Each non-success member has a same-named message constant, and GetErrorMessage maps one
        /// to the other. checkInputData returns the first member whose rule fails.
        /// </summary>
        private enum Error
        {
            SUCCESS,                    /* 正常                 */
            IDS_WAR_ENTRYNOUID,         /* 上位部なし           */
            IDS_WAR_ENTRYUIDINVALID,    /* 半角英数字以外使用   */
            IDS_WAR_ENTRYNOLID,         /* 下位部なし           */
            IDS_WAR_ENTRYLIDNUM,        /* 下位部数字以外なし   */
            IDS_WAR_ENTRYLIDOVER,       /* 下位部101以上なし    */
            IDS_WAR_ENTRYIDEXIST,       /* 上下位部同一なし     */
            IDS_WAR_UPDATEDUP,          /* 上位部固定で重複無し */
        }

        /// <summary>
        /// Maps a validation result to the text shown in the error popup.
        /// </summary>
        private string GetErrorMessage(Error error)
        {
            switch (error)
            {
                case Error.IDS_WAR_ENTRYNOUID: return IDS_WAR_ENTRYNOUID;
                case Error.IDS_WAR_ENTRYUIDINVALID: return IDS_WAR_ENTRYUIDINVALID;
                case Error.IDS_WAR_ENTRYNOLID: return IDS_WAR_ENTRYNOLID;
                case Error.IDS_WAR_ENTRYLIDNUM: return IDS_WAR_ENTRYLIDNUM;
                case Error.IDS_WAR_ENTRYLIDOVER: return IDS_WAR_ENTRYLIDOVER;
                case Error.IDS_WAR_ENTRYIDEXIST: return IDS_WAR_ENTRYIDEXIST;
                case Error.IDS_WAR_UPDATEDUP: return IDS_WAR_UPDATEDUP;
            }
            // SUCCESS has no case above, so it falls through to an empty string, as would any
            // value added to the enum without a case.
            return string.Empty;
        }

        /// <summary>
        /// Stays NO from construction and changes to OK only at the end of a successful
        /// SaveAndClose; Result exposes it to the caller.
        /// </summary>
        private eDialogRet dialogRet;
        /// <summary>
        /// True only when the constructor received a negative dataNumber. It drives the new-record
        /// validation in checkInputData and the process flag passed to SetTempDentalProcess.
        /// </summary>
        private bool isNewPerson;
        private bool isAlivePerson;
        /// <summary>
        /// Distinct ID headers of existing records, sorted, which serve as the choices of the
        /// editable IDHeader combo box.
        /// </summary>
        private ObservableCollection<ComboBoxItemSource> indivisualIDSource;
        /// <summary>
        /// Status per tooth slot. Click handlers cycle it, the AllSet and SideSet handlers
        /// overwrite it in bulk, and drawToothImage turns it into images.
        /// </summary>
        private ToothStatus[] toothStatus;
        /// <summary>
        /// True where the slot is marked as a child tooth. Only slots whose tooth number is 1 to 5
        /// have a clickable label that can change it.
        /// </summary>
        private bool[] isChild;
        /// <summary> TRUE:ブリッジ有 </summary>
        private bool[] isBridge;
        /// <summary>
        /// Registration date text that setPersonalData writes back. It is today's yyyy-MM-dd for
        /// new records, and for loaded ones it keeps the stored string unchanged.
        /// </summary>
        private string entryDate;
        /// <summary>
        /// True from construction until SaveAndClose or a confirmed Cancel. While it is true,
        /// CloseButtonClick asks before the window may close.
        /// </summary>
        private bool isWindowAlive;
        /// <summary>
        /// Record number being edited. It is set only when dataNumber is positive, so it stays 0
        /// for new records and is passed as eTemp_Number in both cases.
        /// </summary>
        private int id;
        /// <summary>
        /// Letters for child teeth: tooth number n shows childToothSymbol[n - 1], so number 4 shows
        /// "D".
        /// </summary>
        private string[] childToothSymbol;
        private BindingData bindingData;
        /// <summary>
        /// Distinct registration places taken from IF, shown in the Place combo box.
        /// </summary>
        private ObservableCollection<ComboBoxItemSource> placeSource;
        /// <summary>
        /// 歯牙画像情報・座標
        /// </summary>
        private TeethPos[] stList;

        #region リソース文字列
        /// <summary>
        /// ID_WAR_ENTRYNOUID
        /// </summary>
        const string IDS_WAR_ENTRYNOUID = "ID上位部が指定されていません。";

        /// <summary>
        /// IDS_WAR_ENTRYUIDINVALID
        /// </summary>
        const string IDS_WAR_ENTRYUIDINVALID = "ID上位部は半角英数字で入力してください。";

        /// <summary>
        /// IDS_WAR_ENTRYNOLID
        /// </summary>
        const string IDS_WAR_ENTRYNOLID = "ID下位部が指定されていません。";

        /// <summary>
        /// IDS_WAR_ENTRYLIDNUM
        /// </summary>
        const string IDS_WAR_ENTRYLIDNUM = "ID下位部に数字以外が指定されています。";

        /// <summary>
        /// IDS_WAR_ENTRYLIDOVER
        /// </summary>
        const string IDS_WAR_ENTRYLIDOVER = "ID下位部は0～99999で指定してください。";

        /// <summary>
        /// IDS_WAR_ENTRYIDEXIST
        /// </summary>
        const string IDS_WAR_ENTRYIDEXIST = "IDはすでに登録されています。";

        /// <summary>
        /// IDS_WAR_PLACENOSET
        /// </summary>
        const string IDS_WAR_PLACENOSET = "場所が指定されていません。保存してよろしいですか？";

        /// <summary>
        /// Marker text that checkInputData looks for anywhere in the header of an in-progress
        /// record; the header must no longer contain it before such a record can be saved.
        /// </summary>
        const string IDS_DUPLICATE = "IMPORT";
        /// <summary>
        /// インポート時IDが重複したので、ID上位部の先頭に「IMPORT」が追加されています。
        /// </summary>
        const string IDS_WAR_DUPLICATE = "インポート時IDが重複したので、ID上位部の先頭に「IMPORT」が追加されています。修正してください。";

        /// <summary>
        /// インポート時ID上位部の先頭に追加された「IMPORT」が残っています。
        /// </summary>
        const string IDS_WAR_UPDATEDUP = "インポート時ID上位部の先頭に追加された「IMPORT」が残っています。修正してください。";

        /// <summary>
        /// Prompt shared by Cancel and CloseButtonClick before edits are discarded.
        /// </summary>
        const string IDS_Q_ENTRYCANCEL = "データを保存しません。よろしいですか？";

        #endregion

        /// <summary>
        /// Callers read this after the dialog closes to tell a saved record (OK) from a cancelled
        /// or closed one (NO).
        /// </summary>
        public eDialogRet Result
        {
            get { return dialogRet; }
        }

        /// <summary>
        /// Pads the suffix text on the left only, so header "AB" with suffix "42" gives "AB-00042",
        /// while a suffix that is already longer, such as "000042", is kept as "AB-000042".
        /// </summary>
        public string ExtID { get { return IDHeader.Text + "-" + IDSuffix.Text.PadLeft(5, '0'); } }

        /// <summary>
        /// isAlive selects the living-person or post-mortem data set, title and colours. A positive
        /// dataNumber loads that stored record for editing; otherwise the form starts blank with
        /// today's date.
        /// </summary>
        public PersonalInfo(bool isAlive, int dataNumber)
        {

            dialogRet = eDialogRet.NO;

            isNewPerson = true;
            isAlivePerson = true;
            indivisualIDSource = new ObservableCollection<ComboBoxItemSource>();
            // The three 32-slot arrays share one order: slots 0-7 hold upper-right teeth 8 down to
            // 1, 8-15 upper-left 1 to 8, 16-23 lower-left 8 down to 1, and 24-31 lower-right 1 to
            // 8. drawToothImage, setPersonalData and getToothIndexFromName all rely on this order.
            toothStatus = new ToothStatus[32];
            isChild = new bool[32];
            isBridge = new bool[32];
            // 登録日付
            entryDate = "";
            childToothSymbol = new string[] { "A", "B", "C", "D", "E" };
            bindingData = new BindingData();
            placeSource = new ObservableCollection<ComboBoxItemSource>();
            // 歯牙画像情報・座標
            stList = new TeethPos[]{
            new TeethPos(){ulPoints=new Point(272,668),lrPoints=new Point(324,694)},
            new TeethPos(){ulPoints=new Point(0.0,0.0),lrPoints=new Point(1.0,1.0)},
            new TeethPos(){ulPoints=new Point(0.0,0.0),lrPoints=new Point(1.0,1.0)},
            new TeethPos(){ulPoints=new Point(0.0,0.0),lrPoints=new Point(1.0,1.0)},
            new TeethPos(){ulPoints=new Point(0.0,0.0),lrPoints=new Point(1.0,1.0)},
            new TeethPos(){ulPoints=new Point(0.0,0.0),lrPoints=new Point(1.0,1.0)} };

            // InitializeComponent must run before any named control, such as TextBlock_No,
            // IDHeader or Place, is touched below.
            InitializeComponent();
            isWindowAlive = true;
            this.isAlivePerson = isAlive;
            // Only a negative dataNumber counts as new here, while the title and loading branches
            // below test dataNumber > 0.
            this.isNewPerson = dataNumber >= 0 ? false : true;

            // Binds the label texts through this object, so setChildSymbol updates the chart
            // labels without touching the controls.
            this.DataContext = this.bindingData;

            // Horizontal gradient from the left edge (0,0) to the right edge (1,0). The stops
            // added below give a pale yellow band for living records and a pink-to-magenta band
            // for post-mortem ones.
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new Point(0, 0);
            brush.EndPoint = new Point(1, 0);
            if (isAlive)
            {
                if (dataNumber > 0)
                {
                    Title = "[生前]修正 - Dental Finder Free";
                }
                else
                {
                    Title = "[生前]新規登録 - Dental Finder Free";
                }
                brush.GradientStops.Add(new GradientStop(Color.FromRgb(255, 242, 198), 0.0));
                brush.GradientStops.Add(new GradientStop(Color.FromRgb(254, 238, 182), 1.0));
            }
            else
            {
                if (dataNumber > 0)
                {
                    Title = "[死後]修正 - Dental Finder Free";
                }
                else
                {
                    Title = "[死後]新規登録 - Dental Finder Free";
                }
                brush.GradientStops.Add(new GradientStop(Color.FromRgb(255, 221, 255), 0.0));
                brush.GradientStops.Add(new GradientStop(Color.FromRgb(255, 121, 255), 1.0));
            }
            // タイトルに色を付与するため
            this.Resources["MahApps.Brushes.WindowTitle"] = brush;

            /*
             1.個別IDの設定
             */
            IF.MakeDentalChartList(isAlive);
            // MakeDentalChartList must run first, because the count and ExtID reads depend on the
            // list it builds; closeDentalList releases that list when the dialog closes.
            int count = IF.GetDentalChartListCount();
            HashSet<string> duplicateIDArray = new HashSet<string>();
            HashSet<string> placeList = new HashSet<string>();
            // Only IDs with exactly one hyphen contribute their header. For example "AB-00001",
            // "AB-00002" and "CD-00010" add "AB" and "CD" once each through the HashSet, while
            // "A-B-00001" splits into three parts and is skipped.
            for (int i = 0; i < count; i++)
            {
                string extID = IF.DentalChartGetExtID(i);
                string[] splitID = extID.Split('-');
                if (splitID.Count() == 2)
                {
                    duplicateIDArray.Add(splitID[0]);
                }
            }
            IF.MakePlaceList();
            // MakePlaceList fills IF's shared string list, which is copied out by index and then
            // emptied with ClearStringList; the HashSet drops repeated places.
            int stringCount = IF.GetStringListCount();
            for (int i = 0; i < stringCount; i++)
            {
                string str = IF.GetStringListAt(i);
                placeList.Add(str);
            }
            IF.ClearStringList();
            if (dataNumber > 0)
            {
                this.id = dataNumber;
                // The number is zero-padded to five digits, so record 42 shows as "No.00042".
                TextBlock_No.Text = "No." + dataNumber.ToString("00000");
            }
            else
            {
                TextBlock_No.Text = "";
            }

            /*
             2.個別IDのリスト作成
             */
            List<string> sortList = duplicateIDArray.ToList();
            // Sort uses the default string comparer, and each item's index passed to
            // ComboBoxItemSource is its position after sorting.
            sortList.Sort();
            for (int i = 0; i < sortList.Count(); i++)
            {
                this.indivisualIDSource.Add(new ComboBoxItemSource(i, sortList[i]));
            }
            this.IDHeader.ItemsSource = this.indivisualIDSource;
            // IMEのデフォルト設定
            Loaded += (sender, e) =>
            {
                // The editable text box inside the combo box exists only once the template has
                // been applied, which is why this runs in Loaded. If the part is not found, the
                // IME settings are simply not applied.
                var tec = IDHeader.Template.FindName("PART_EditableTextBox", IDHeader) as TextBox;
                if (tec != null)
                {
                    // Turns the IME on in alphanumeric conversion mode for the header box, in line
                    // with the header rule in checkInputData that allows only ASCII letters and
                    // digits.
                    InputMethod.SetPreferredImeState(tec, System.Windows.Input.InputMethodState.On);
                    InputMethod.SetPreferredImeConversionMode(tec, ImeConversionModeValues.Alphanumeric);
                }
            };

            /*
             3.年齢のリスト作成
             */
            List<string> ageList = new List<string>{"不明",
        "0～9才",
        "10代",
        "20代",
        "30代",
        "40代",
        "50代",
        "60代",
        "70代",
        "80代",
        "90代",
        "100才以上"};
            // The age group is stored as an index into this 12-entry list, from 0 to 11. Loading
            // indexes the list with int.Parse of the stored code, so a non-numeric code or one
            // outside 0-11 throws, and setPersonalData writes SelectedIndex back.
            this.Age.ItemsSource = ageList;

            // The name field is editable only for living-person records and, just below, the place
            // field only for post-mortem ones. SaveAndClose asks about an empty place only for
            // post-mortem records.
            if (!isAlive)
            {
                name.IsEnabled = false;
                name.Background = (SolidColorBrush)App.Current.Resources["InactiveBrush"];
            }

            /*
             4.登録場所の初期化
             */
            List<string> placeSourceString = placeList.ToList();
            // Places keep the HashSet's enumeration order and, unlike the ID headers, are not
            // sorted.
            for (int i = 0; i < placeSourceString.Count(); i++)
            {
                this.placeSource.Add(new ComboBoxItemSource(i, placeSourceString[i]));
            }
            this.Place.ItemsSource = this.placeSource;

            if (isAlive)
            {
                Place.IsEnabled = false;
                Place.Background = (SolidColorBrush)App.Current.Resources["InactiveBrush"];
            }

            // GetDentalData loads the stored record into IF's current record, and every
            // DentalChartBroGet call below reads from it, so it must come first.
            if (dataNumber > 0)
            {
                // ID修正
                IF.GetDentalData(isAlive, dataNumber);
                string extIDBRO = IF.DentalChartBroGetExtID();
                string[] splitID = extIDBRO.Split('-');
                // An ID with exactly one hyphen fills both parts and locks them, so "AB-00042"
                // gives header "AB" and suffix "00042". Any other shape leaves both fields blank
                // and editable.
                if (splitID.Length == 2)
                {
                    this.IDHeader.Text = splitID[0];
                    this.IDSuffix.Text = splitID[1];
                    this.IDHeader.IsEnabled = false;
                    this.IDSuffix.IsEnabled = false;

                    this.IDHeader.Background = (SolidColorBrush)App.Current.Resources["InactiveBrush"];
                    this.IDSuffix.Background = (SolidColorBrush)App.Current.Resources["InactiveBrush"];
                }
                // 性別
                int sex;
                // TryParse guards the gender code. A failed parse, or a number that matches none
                // of the three cases, leaves every gender button unchecked.
                bool parseResult = Int32.TryParse(IF.DentalChartBroGetSex(), out sex);
                if (parseResult)
                {
                    Gender gender = (Gender)sex;
                    switch (gender)
                    {
                        case Gender.Unknown:
                            UnknownSex.IsChecked = true;
                            break;
                        case Gender.Man:
                            Man.IsChecked = true;
                            break;
                        case Gender.Womon:
                            Woman.IsChecked = true;
                            break;
                    }
                }
                // 被害者名
                name.Text = IF.DentalChartBroGetName();
                // 年齢
                Age.SelectedItem = ageList[int.Parse(IF.DentalChartBroGetAgeGroup())];
                // Summary
                Summary.Text = IF.DentalChartBroGetSummary();
                // 歯の現在画像
                string chart = IF.DentalChartBroGetChart();
                string present = IF.DentalChartBroGetPresent();
                string face = new string('0', 32);
                // chart and present come from the stored record; the other ToothInfo arguments are
                // empty strings or 32 "0" characters.
                ToothInfo toothInfo = new ToothInfo(string.Empty, string.Empty, chart, present, face, new string('0', 32));
                for (int i = 0; i < 32; i++)
                {
                    // Stored tooth codes are one-based: each entry is parsed and reduced by one,
                    // so a stored "1" becomes ToothStatus value 0. A non-numeric entry throws.
                    int toothInfoIndex = int.Parse(toothInfo.ToothData[i]) - 1;
                    ToothStatus status = (ToothStatus)toothInfoIndex;
                    this.toothStatus[i] = status;
                }
                // 登録場所
                Place.Text = IF.DentalChartBroGetPlace();
                // 登録年月日
                entryDate = IF.DentalChartBroGetDate();
                List<string> entryDateList = new List<string>();
                entryDateList.AddRange(entryDate.Split('-'));
                // A hyphenated date keeps its parts as they are, so a "yyyy-MM-dd" string keeps
                // its leading zeros. A string with no hyphen is parsed as yyyyMMdd instead.
                if (!(1 < entryDateList.Count))
                {  // ハイフンで区切りがない場合、年月日の形式と仮定する
                    DateTime date;
                    try
                    {
                        // A null format provider means the current culture is used for this
                        // exact-format parse.
                        date = DateTime.ParseExact(entryDate, "yyyyMMdd", null);
                    }
                    catch
                    {  // フォーマットエラー、強制的に今日日付とする
                        // On failure the display shows today, but the entryDate field still holds
                        // the original string, and setPersonalData writes that string back
                        // unchanged.
                        date = DateTime.Now;
                    }
                    entryDateList.Clear();
                    entryDateList.Add(date.Year.ToString());
                    entryDateList.Add(date.Month.ToString());
                    // Year, month and day are printed without padding, so month three shows as "3"
                    // here, while a hyphenated source shows whatever digits it held.
                    entryDateList.Add(date.Day.ToString());
                }
                // Reads only the first three parts. A stored string with exactly two
                // hyphen-separated parts would reach entryDateList[2] and throw.
                EntryDate.Text = "登録日 " + entryDateList[0] + "年" + entryDateList[1] + "月" + entryDateList[2] + "日";

                // 小児歯
                string childToothKind = IF.DentalChartBroGetCKind();
                for (int i = 0; i < 32; i++)
                {
                    // The kind string needs at least 32 characters. char.GetNumericValue turns "0"
                    // into 0, meaning not a child tooth; any other digit means a child tooth, and
                    // a non-digit gives -1, which also counts as one.
                    int isChildNumber = (int)char.GetNumericValue(childToothKind[i]);
                    // The flag is stored for all 32 slots, but only slots whose tooth number is 1
                    // to 5 get a label below.
                    isChild[i] = isChildNumber == 0 ? false : true; // 一旦値を格納する
                    int index;
                    // Converts slot i to the tooth number inside its quadrant: i<8 gives 8-i, i<16
                    // gives i-7, i<24 gives 24-i, and the rest give i-23. For example slots 3, 12,
                    // 19 and 28 all give 5, while slot 0 gives 8 and is skipped.
                    if (i < 8)
                    {
                        index = 8 - i;
                    }
                    else if (i < 16)
                    {
                        index = i - 7;
                    }
                    else if (i < 24)
                    {
                        index = 24 - i;
                    }
                    else
                    {
                        index = i - 23;
                    }
                    if (!(5 >= index))
                    {  // 小児歯ではない
                        continue;
                    }
                    // A child tooth numbered 2 shows "B"; otherwise the label shows the number
                    // itself, "2".
                    string sSymbol = isChild[i] ? childToothSymbol[index - 1] : index.ToString();
                    this.setChildSymbol(i, sSymbol);
                }
                // ブリッジ
                string bridge = IF.DentalChartBroGetBridge();
                for (int i = 0; i < 32; i++)
                {
                    // Follows the same rule as the kind string: it needs 32 characters, "0" clears
                    // the flag and any other character sets it.
                    int isBridgeNumber = (int)char.GetNumericValue(bridge[i]);
                    isBridge[i] = isBridgeNumber == 0 ? false : true;
                }
                // 編集中データの場合個人情報の入力欄は修正可能にする
                string valid = IF.DentalChartBroGetValid();
                // Code 2 reopens the ID fields locked above and shows them with the selected-data
                // brush. checkInputData tests the same code, so these IDs are validated again on
                // save.
                if (valid == (2).ToString())
                {   // 編集中の場合
                    this.IDHeader.IsEnabled = true;
                    this.IDSuffix.IsEnabled = true;
                    this.IDHeader.Background = (SolidColorBrush)App.Current.Resources["SelectedDataBrush"];
                    this.IDSuffix.Background = (SolidColorBrush)App.Current.Resources["SelectedDataBrush"];
                }
            }
            else
            {   // 新規登録
                this.UnknownSex.IsChecked = true;
                // A new record starts with every tooth NoInfo, while isChild and isBridge keep
                // their all-false defaults and the labels keep their numbers.
                this.toothStatus = Enumerable.Repeat(ToothStatus.NoInfo, 32).ToArray();
                Age.SelectedItem = ageList[0];
                DateTime dt = DateTime.Now;
                // Stored as yyyy-MM-dd but shown as yyyy年MM月dd日, both zero-padded and unlike the
                // unpadded form of a loaded yyyyMMdd date.
                entryDate = dt.ToString("yyyy-MM-dd");
                EntryDate.Text = "登録日 " + dt.ToString("yyyy年MM月dd日");
            }
            // Both paint from the arrays filled above, so a new record shows NoInfo images and
            // every bridge ellipse in its Off style.
            drawToothImage();
            drawBridgeSymbol();
        }

        /// <summary>
        /// Toggles the child flag of a clicked number label. The tooth number comes from the third
        /// character of the control name, so a name starting "ul2" maps to slot 9 and toggles the
        /// label between "2" and "B".
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;
            int toothIndex = getToothIndexFromName(textBlock.Name);
            // An unknown prefix makes getToothIndexFromName return -1, and this check returns
            // before any array is touched.
            if (!(toothIndex >= 0 && toothIndex < 32))
            {
                return;
            }
            int symbol = int.Parse(textBlock.Name.Substring(2, 1));
            // Tooth numbers 6 to 8 have no child letter, so the handler returns without changing
            // the flag.
            if (!(symbol >= 1 && symbol <= 5))
            {
                return;
            }
            this.isChild[toothIndex] = !this.isChild[toothIndex];
            string sSymbol = this.isChild[toothIndex] ? this.childToothSymbol[symbol - 1] : symbol.ToString();
            this.setChildSymbol(toothIndex, sSymbol);
        }

        /// <summary>
        /// Flips the bridge flag of the clicked ellipse and restyles all 32 ellipses. This handler
        /// has no range check, so every ellipse wired to it needs a name starting with ur, ul, ll
        /// or lr followed by a tooth digit.
        /// </summary>
        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Ellipse ellipse = (Ellipse)sender;
            int toothIndex = getToothIndexFromName(ellipse.Name);
            this.isBridge[toothIndex] = !this.isBridge[toothIndex];
            this.drawBridgeSymbol();
        }

        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rectangle rectangle = (Rectangle)sender;
            int toothIndex = this.getToothIndexFromName(rectangle.Name);
            // Counts the ToothStatus values so the step can wrap. The arithmetic assumes the
            // values run from 0 to N-1 with no gaps.
            int arrayLength = Enum.GetValues(typeof(ToothStatus)).Length;
            if (toothIndex >= 0 && toothIndex < 32)
            {  // 配列外の値が渡されて到達することがあるため
                // Steps forward and wraps: with N values, status N-1 goes back to 0.
                this.toothStatus[toothIndex] = (ToothStatus)(((int)this.toothStatus[toothIndex] + 1) % arrayLength);
            }
            this.drawToothImage();
        }

        /// <summary>
        /// The right-click counterpart of the left-click handler; it steps the status backward
        /// instead of forward.
        /// </summary>
        private void Rectangle_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rectangle rectangle = (Rectangle)sender;
            int toothIndex = this.getToothIndexFromName(rectangle.Name);
            int arrayLength = Enum.GetValues(typeof(ToothStatus)).Length;
            if (toothIndex >= 0 && toothIndex < 32)
            {  // 配列外の値が渡されて到達することがあるため
                // In C# the remainder keeps the sign of the dividend, so status 0 gives (0 - 1) %
                // N = -1. The check below turns that into N-1, so right click exactly reverses
                // left click.
                this.toothStatus[toothIndex] = (ToothStatus)(((int)this.toothStatus[toothIndex] - 1) % arrayLength);
                if ((int)this.toothStatus[toothIndex] < 0)
                {  //　-1が渡されてくることがあるため
                    this.toothStatus[toothIndex] = (ToothStatus)(arrayLength - 1);
                }
            }
            this.drawToothImage();
        }

        /// <summary>
        /// On failure it shows the first validation error and leaves the dialog open with all edits
        /// kept. On success it may first confirm an empty place, then saves and closes.
        /// </summary>
        private void SaveAndClose(object sender, RoutedEventArgs e)
        {
            Error result = this.checkInputData();
            if (result != Error.SUCCESS)
            {
                PopupDialog dlgCheckInputData;
                dlgCheckInputData = new PopupDialog(eDialogType.OK, this.GetErrorMessage(result), eDialogRet.YES);
                dlgCheckInputData.ShowDialog();
            }
            else
            {
                // An empty place needs confirmation only for post-mortem records, because the
                // place field is disabled for living ones.
                if (!this.isAlivePerson)
                {
                    if (this.Place.Text == string.Empty)
                    {
                        PopupDialog dlgCheckSavePlace;
                        dlgCheckSavePlace = new PopupDialog(eDialogType.YESNO, IDS_WAR_PLACENOSET, eDialogRet.YES);
                        dlgCheckSavePlace.ShowDialog();
                        // Any answer other than YES returns without saving and keeps the dialog
                        // open.
                        if (dlgCheckSavePlace.result != eDialogRet.YES)
                        {
                            return;
                        }
                    }
                }
                this.setPersonalData();
                dialogRet = eDialogRet.OK;
                // Cleared before Close so that, if CloseButtonClick runs during the close, it
                // returns at once instead of showing the cancel prompt.
                isWindowAlive = false;
                // Releases IF's chart list only after setPersonalData has copied the form into the
                // temporary record.
                closeDentalList();
                this.Close();
            }
        }

        /// <summary>
        /// Returns the first failing rule in a fixed order: empty header, bad header character,
        /// empty suffix, non-digit suffix, unparsable suffix, suffix over 99999, ID already taken,
        /// and a leftover IMPORT marker. A record that is neither new nor in progress (valid code
        /// 2) skips every check.
        /// </summary>
        private Error checkInputData()
        {
            // 新規登録、または編集中データなら保存時にチェックする
            if (this.isNewPerson || IF.DentalChartBroGetValid() == (2).ToString())
            {
                string uid = this.IDHeader.Text;
                if (uid == string.Empty)
                {
                    return Error.IDS_WAR_ENTRYNOUID;
                }
                // Each character is tested on its own, so the unanchored pattern acts as a
                // whitelist of ASCII letters and digits. "AB1" passes, "AB-1" fails at "-", and
                // full-width letters fail as well.
                Regex uidRegex = new Regex("[a-zA-Z0-9]+");
                foreach (char c in uid)
                {
                    if (!uidRegex.IsMatch(c.ToString()))
                    {
                        return Error.IDS_WAR_ENTRYUIDINVALID;
                    }
                }
                /*
                 下位部
                 */
                string lid = this.IDSuffix.Text;
                if (lid == string.Empty)
                {
                    return Error.IDS_WAR_ENTRYNOLID;
                }
                // Uses the same per-character test with digits only, so "12a" fails at "a" and
                // signs or spaces are rejected too.
                Regex lidRegex = new Regex("[0-9]+");
                foreach (char c in lid)
                {
                    if (!lidRegex.IsMatch(c.ToString()))
                    {
                        return Error.IDS_WAR_ENTRYLIDNUM;
                    }
                }
                int l;
                // A digit-only string too large for Int32, such as eleven nines, fails here and is
                // reported as non-numeric rather than out of range.
                bool parseResult = Int32.TryParse(lid, out l);
                if (!parseResult)
                {
                    return Error.IDS_WAR_ENTRYLIDNUM;
                }
                // Only the upper bound can fail here, since digits alone cannot give a negative
                // number; "123456" parses but is rejected.
                if (!(0 <= l && l <= 99999))
                {
                    return Error.IDS_WAR_ENTRYLIDOVER;
                }

                /*
                 ID未使用確認
                 */
                string ExtID = uid + "-" + l.ToString("00000");
                // The ID is normalised before the lookup, so suffix "7" or "0007" under header
                // "AB" both check "AB-00007". The lookup uses the current alive or post-mortem
                // kind, and any non-negative result is treated as an ID already in use.
                int idExistResult = IF.CheckDentalData(this.isAlivePerson, ExtID);
                if (idExistResult >= 0)
                {
                    return Error.IDS_WAR_ENTRYIDEXIST;
                }

                // 編集中データなら重複した場合エラーにする
                if (IF.DentalChartBroGetValid() == (2).ToString())
                {
                    // ID下位部がユニークかつ「IMPORT」が存在すれば修正を促す
                    if (uid.Contains(IDS_DUPLICATE))
                    {
                        // Reached only after the uniqueness check has passed. The IMPORT match is
                        // case-sensitive and may sit anywhere in the header.
                        return Error.IDS_WAR_UPDATEDUP;
                    }
                }
            }
            return Error.SUCCESS;
        }

        /// <summary>
        /// Copies the dialog state into IF's temporary record, one SetTempDentalData call per
        /// field. Numeric fields pass their value as the integer with an empty string, and text
        /// fields pass -1 with the text.
        /// </summary>
        private void setPersonalData()
        {
            string uid = this.IDHeader.Text;
            IF.SetTempDentalData((int)eTempDental.eTemp_AIDkey, -1, uid);

            string lid = this.IDSuffix.Text;
            // int.Parse depends on the suffix being digits; once validated, "42" is stored as
            // "00042".
            IF.SetTempDentalData((int)eTempDental.eTemp_AIDcode, -1, int.Parse(lid).ToString("00000"));

            IF.SetTempDentalData((int)eTempDental.eTemp_Number, this.id, string.Empty);

            // Man is tested first, then Woman, and anything else, including no button checked, is
            // saved as Unknown.
            Gender gender = Gender.Unknown;
            if ((bool)this.Man.IsChecked)
            {
                gender = Gender.Man;
            }
            else if ((bool)this.Woman.IsChecked)
            {
                gender = Gender.Womon;
            }
            IF.SetTempDentalData((int)eTempDental.eTemp_Sex, (int)gender, string.Empty);

            // The index matches the position in the age list built by the constructor; with
            // nothing selected it is -1.
            int age = this.Age.SelectedIndex;
            IF.SetTempDentalData((int)eTempDental.eTemp_AgeGroup, age, string.Empty);

            // Always writes 1, so a record loaded with valid code 2 leaves this dialog with code
            // 1.
            IF.SetTempDentalData((int)eTempDental.eTemp_Valid, 1, string.Empty);

            string summary = this.Summary.Text;
            IF.SetTempDentalData((int)eTempDental.eTemp_Summary, -1, summary);

            string place = this.Place.Text;
            IF.SetTempDentalData((int)eTempDental.eTemp_Place, -1, place);

            string victimName = this.name.Text;
            IF.SetTempDentalData((int)eTempDental.eTemp_Name, -1, victimName);

            IF.SetTempDentalData((int)eTempDental.eTemp_Date, -1, this.entryDate);

            IF.SetTempDentalKind(this.isAlivePerson);
            // Passes true when editing an existing record and false for a new one.
            IF.SetTempDentalProcess(!this.isNewPerson);
            // Slot order matches the array layout: DRU8 to DRU1, DLU1 to DLU8, DLD8 to DLD1, then
            // DRD1 to DRD8.
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU8, (int)this.toothStatus[0], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU7, (int)this.toothStatus[1], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU6, (int)this.toothStatus[2], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU5, (int)this.toothStatus[3], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU4, (int)this.toothStatus[4], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU3, (int)this.toothStatus[5], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU2, (int)this.toothStatus[6], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRU1, (int)this.toothStatus[7], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU1, (int)this.toothStatus[8], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU2, (int)this.toothStatus[9], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU3, (int)this.toothStatus[10], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU4, (int)this.toothStatus[11], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU5, (int)this.toothStatus[12], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU6, (int)this.toothStatus[13], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU7, (int)this.toothStatus[14], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLU8, (int)this.toothStatus[15], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD8, (int)this.toothStatus[16], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD7, (int)this.toothStatus[17], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD6, (int)this.toothStatus[18], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD5, (int)this.toothStatus[19], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD4, (int)this.toothStatus[20], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD3, (int)this.toothStatus[21], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD2, (int)this.toothStatus[22], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DLD1, (int)this.toothStatus[23], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD1, (int)this.toothStatus[24], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD2, (int)this.toothStatus[25], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD3, (int)this.toothStatus[26], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD4, (int)this.toothStatus[27], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD5, (int)this.toothStatus[28], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD6, (int)this.toothStatus[29], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD7, (int)this.toothStatus[30], string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_DRD8, (int)this.toothStatus[31], string.Empty);

            // Bridge flags go out as 0 or 1 in the same slot order as the tooth statuses.
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU8, Convert.ToInt32(this.isBridge[0]), string.Empty);  //上
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU7, Convert.ToInt32(this.isBridge[1]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU6, Convert.ToInt32(this.isBridge[2]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU5, Convert.ToInt32(this.isBridge[3]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU4, Convert.ToInt32(this.isBridge[4]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU3, Convert.ToInt32(this.isBridge[5]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU2, Convert.ToInt32(this.isBridge[6]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRU1, Convert.ToInt32(this.isBridge[7]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU1, Convert.ToInt32(this.isBridge[8]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU2, Convert.ToInt32(this.isBridge[9]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU3, Convert.ToInt32(this.isBridge[10]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU4, Convert.ToInt32(this.isBridge[11]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU5, Convert.ToInt32(this.isBridge[12]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU6, Convert.ToInt32(this.isBridge[13]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU7, Convert.ToInt32(this.isBridge[14]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLU8, Convert.ToInt32(this.isBridge[15]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD8, Convert.ToInt32(this.isBridge[16]), string.Empty);  //下
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD7, Convert.ToInt32(this.isBridge[17]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD6, Convert.ToInt32(this.isBridge[18]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD5, Convert.ToInt32(this.isBridge[19]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD4, Convert.ToInt32(this.isBridge[20]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD3, Convert.ToInt32(this.isBridge[21]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD2, Convert.ToInt32(this.isBridge[22]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BLD1, Convert.ToInt32(this.isBridge[23]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD1, Convert.ToInt32(this.isBridge[24]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD2, Convert.ToInt32(this.isBridge[25]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD3, Convert.ToInt32(this.isBridge[26]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD4, Convert.ToInt32(this.isBridge[27]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD5, Convert.ToInt32(this.isBridge[28]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD6, Convert.ToInt32(this.isBridge[29]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD7, Convert.ToInt32(this.isBridge[30]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_BRD8, Convert.ToInt32(this.isBridge[31]), string.Empty);

            // Child-tooth flags go out as 0 or 1 in the same slot order, including slots 6 to 8 of
            // each quadrant, which the labels cannot change.
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU8, Convert.ToInt32(this.isChild[0]), string.Empty);   // 小児歯になっているか
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU7, Convert.ToInt32(this.isChild[1]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU6, Convert.ToInt32(this.isChild[2]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU5, Convert.ToInt32(this.isChild[3]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU4, Convert.ToInt32(this.isChild[4]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU3, Convert.ToInt32(this.isChild[5]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU2, Convert.ToInt32(this.isChild[6]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRU1, Convert.ToInt32(this.isChild[7]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU1, Convert.ToInt32(this.isChild[8]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU2, Convert.ToInt32(this.isChild[9]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU3, Convert.ToInt32(this.isChild[10]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU4, Convert.ToInt32(this.isChild[11]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU5, Convert.ToInt32(this.isChild[12]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU6, Convert.ToInt32(this.isChild[13]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU7, Convert.ToInt32(this.isChild[14]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLU8, Convert.ToInt32(this.isChild[15]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD8, Convert.ToInt32(this.isChild[16]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD7, Convert.ToInt32(this.isChild[17]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD6, Convert.ToInt32(this.isChild[18]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD5, Convert.ToInt32(this.isChild[19]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD4, Convert.ToInt32(this.isChild[20]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD3, Convert.ToInt32(this.isChild[21]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD2, Convert.ToInt32(this.isChild[22]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CLD1, Convert.ToInt32(this.isChild[23]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD1, Convert.ToInt32(this.isChild[24]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD2, Convert.ToInt32(this.isChild[25]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD3, Convert.ToInt32(this.isChild[26]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD4, Convert.ToInt32(this.isChild[27]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD5, Convert.ToInt32(this.isChild[28]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD6, Convert.ToInt32(this.isChild[29]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD7, Convert.ToInt32(this.isChild[30]), string.Empty);
            IF.SetTempDentalData((int)eTempDental.eTemp_CRD8, Convert.ToInt32(this.isChild[31]), string.Empty);
        }

        /// <summary>
        /// The bulk setters, this one and the three after it, overwrite all 32 slots, and the two
        /// side setters further down cover slots 0-15 or 16-31. Each finishes by repainting, and
        /// none of them touch the bridge or child flags.
        /// </summary>
        public void AllSetToExist(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 32; i++)
            {
                toothStatus[i] = ToothStatus.Exist;
            }
            drawToothImage();
        }

        public void AllSetToSound(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 32; i++)
            {
                toothStatus[i] = ToothStatus.Sound;
            }
            drawToothImage();
        }

        public void AllSetToNoInfo(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 32; i++)
            {
                toothStatus[i] = ToothStatus.NoInfo;
            }
            drawToothImage();
        }

        public void AllSetToMissing(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 32; i++)
            {
                toothStatus[i] = ToothStatus.Missing;
            }
            drawToothImage();
        }

        /// <summary>
        /// Slots 0-15 cover both upper quadrants, ur and ul.
        /// </summary>
        public void UpperSideSetToMissing(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 16; i++)
            {
                toothStatus[i] = ToothStatus.Missing;
            }
            drawToothImage();
        }

        /// <summary>
        /// Slots 16-31 cover both lower quadrants, ll and lr.
        /// </summary>
        public void DownSideSetToMissing(object sender, RoutedEventArgs e)
        {
            for (int i = 16; i < 32; i++)
            {
                toothStatus[i] = ToothStatus.Missing;
            }
            drawToothImage();
        }

        /// <summary>
        /// Rebuilds all 32 images from toothStatus each time, creating a new BitmapImage from the
        /// relative URI that Utils.GetImagePath returns for each slot. That is why every status
        /// change ends with a call here.
        /// </summary>
        private void drawToothImage()
        {
            this.ur8.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[0]), UriKind.Relative));
            this.ur7.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[1]), UriKind.Relative));
            this.ur6.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[2]), UriKind.Relative));
            this.ur5.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[3]), UriKind.Relative));
            this.ur4.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[4]), UriKind.Relative));
            this.ur3.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[5]), UriKind.Relative));
            this.ur2.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[6]), UriKind.Relative));
            this.ur1.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[7]), UriKind.Relative));
            this.ul1.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[8]), UriKind.Relative));
            this.ul2.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[9]), UriKind.Relative));
            this.ul3.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[10]), UriKind.Relative));
            this.ul4.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[11]), UriKind.Relative));
            this.ul5.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[12]), UriKind.Relative));
            this.ul6.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[13]), UriKind.Relative));
            this.ul7.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[14]), UriKind.Relative));
            this.ul8.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[15]), UriKind.Relative));

            this.ll8.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[16]), UriKind.Relative));
            this.ll7.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[17]), UriKind.Relative));
            this.ll6.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[18]), UriKind.Relative));
            this.ll5.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[19]), UriKind.Relative));
            this.ll4.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[20]), UriKind.Relative));
            this.ll3.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[21]), UriKind.Relative));
            this.ll2.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[22]), UriKind.Relative));
            this.ll1.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[23]), UriKind.Relative));
            this.lr1.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[24]), UriKind.Relative));
            this.lr2.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[25]), UriKind.Relative));
            this.lr3.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[26]), UriKind.Relative));
            this.lr4.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[27]), UriKind.Relative));
            this.lr5.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[28]), UriKind.Relative));
            this.lr6.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[29]), UriKind.Relative));
            this.lr7.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[30]), UriKind.Relative));
            this.lr8.Source = new BitmapImage(new Uri(Utils.GetImagePath(toothStatus[31]), UriKind.Relative));
        }

        // BUG-030対応 ブリッジの状態がおかしいときがあるので改修 start
        // リソースのスタイルのTriggerの書き方にバグがあるが、
        // Triggerの書き方がデザイン案の通りということが分かったので、
        // ブリッジの状態をみて、C#でStyleを当て込むように変更
        private void drawBridgeSymbol()
        {
            // 上顎
            this.ur8_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[0])) as Style;
            // Each ellipse gets the style whose key getBridgeSymbolStyleName returns for its flag.
            // FindResource throws if that key cannot be found in the window's resource lookup
            // chain.
            this.ur7_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[1])) as Style;
            this.ur6_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[2])) as Style;
            this.ur5_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[3])) as Style;
            this.ur4_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[4])) as Style;
            this.ur3_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[5])) as Style;
            this.ur2_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[6])) as Style;
            this.ur1_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[7])) as Style;
            this.ul1_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[8])) as Style;
            this.ul2_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[9])) as Style;
            this.ul3_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[10])) as Style;
            this.ul4_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[11])) as Style;
            this.ul5_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[12])) as Style;
            this.ul6_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[13])) as Style;
            this.ul7_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[14])) as Style;
            this.ul8_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[15])) as Style;

            // 下顎
            this.ll8_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[16])) as Style;
            this.ll7_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[17])) as Style;
            this.ll6_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[18])) as Style;
            this.ll5_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[19])) as Style;
            this.ll4_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[20])) as Style;
            this.ll3_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[21])) as Style;
            this.ll2_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[22])) as Style;
            this.ll1_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[23])) as Style;
            this.lr1_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[24])) as Style;
            this.lr2_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[25])) as Style;
            this.lr3_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[26])) as Style;
            this.lr4_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[27])) as Style;
            this.lr5_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[28])) as Style;
            this.lr6_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[29])) as Style;
            this.lr7_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[30])) as Style;
            this.lr8_bridge.Style = this.FindResource(this.getBridgeSymbolStyleName(this.isBridge[31])) as Style;
        }

        /// <summary>
        /// Both keys must exist as Style resources that this window can reach.
        /// </summary>
        private string getBridgeSymbolStyleName(bool isOn)
        {
            if (isOn)
            {
                return "BridgeEllipseOnStyle";
            }
            else
            {
                return "BridgeEllipseOffStyle";
            }
        }
        // BUG-030対応 end

        /// <summary>
        /// BindingDataのChild_系プロパティをセットする
        /// </summary>
        /// <param name="index">歯のインデックス</param>
        /// <param name="text">TextBlockに表示する文字</param>
        private void setChildSymbol(int index, string text)
        {
            // Only slots 3-12 and 19-28, the ones whose tooth number is 1 to 5, have a label, and
            // any other index is ignored. For example slot 10 is upper-left tooth 3, so it sets
            // Child_UL3.
            switch (index)
            {
                case 3:   /* UR5 ↓(0ｖ) */
                    this.bindingData.Child_UR5 = text;
                    break;
                case 4:   /* UR4 ↓(1v) */
                    this.bindingData.Child_UR4 = text;
                    break;
                case 5:   /* UR3 ↓(2v) */
                    this.bindingData.Child_UR3 = text;
                    break;
                case 6:   /* UR2 ↓(3v) */
                    this.bindingData.Child_UR2 = text;
                    break;
                case 7:   /* UR1 ↓(4v) */
                    this.bindingData.Child_UR1 = text;
                    break;
                case 8:   /* UL1 ↓(5v) */
                    this.bindingData.Child_UL1 = text;
                    break;
                case 9:   /* UL2 ↓(6v) */
                    this.bindingData.Child_UL2 = text;
                    break;
                case 10:  /* UL3 ↓(7v) */
                    this.bindingData.Child_UL3 = text;
                    break;
                case 11:  /* UL4 ↓(8v) */
                    this.bindingData.Child_UL4 = text;
                    break;
                case 12:  /* UL5 ↓(9v) */
                    this.bindingData.Child_UL5 = text;
                    break;
                case 19:  /* LL5 ↑(0v) */
                    this.bindingData.Child_LL5 = text;
                    break;
                case 20:  /* LL4 ↑(1v) */
                    this.bindingData.Child_LL4 = text;
                    break;
                case 21:  /* LL3 ↑(2v) */
                    this.bindingData.Child_LL3 = text;
                    break;
                case 22:  /* LL2 ↑(3v) */
                    this.bindingData.Child_LL2 = text;
                    break;
                case 23:  /* LL1 ↑(4v) */
                    this.bindingData.Child_LL1 = text;
                    break;
                case 24:  /* LR1 ↑(5v) */
                    this.bindingData.Child_LR1 = text;
                    break;
                case 25:  /* LR2 ↑(6v) */
                    this.bindingData.Child_LR2 = text;
                    break;
                case 26:  /* LR3 ↑(7v) */
                    this.bindingData.Child_LR3 = text;
                    break;
                case 27:  /* LR4 ↑(8v) */
                    this.bindingData.Child_LR4 = text;
                    break;
                case 28:  /* LR5 ↑(9v) */
                    this.bindingData.Child_LR5 = text;
                    break;
            }
        }

        /// <summary>
        /// Maps a control name to its array slot: the first two characters pick the quadrant and
        /// the third is the tooth number. "ur3" gives 8-3 = 5, "ul6" gives 7+6 = 13, "ll2" gives
        /// 24-2 = 22, and "lr4" gives 23+4 = 27.
        /// </summary>
        private int getToothIndexFromName(string name)
        {
            string chartAreaStr = name.Substring(0, 2);
            // A name shorter than three characters, or one whose third character is not a digit,
            // throws here before the prefix is checked.
            int num = int.Parse(name.Substring(2, 1));
            // Stays -1 for an unknown prefix; callers check that value before indexing the arrays.
            int index = -1;
            switch (chartAreaStr)
            {
                case ("ur"):
                    index = 8 - num;
                    break;
                case ("ul"):
                    index = 7 + num;
                    break;
                case ("ll"):
                    index = 24 - num;
                    break;
                case ("lr"):
                    index = 23 + num;
                    break;
            }
            return index;
        }

        /// <summary>
        /// On YES it clears isWindowAlive first, so the close handler lets the window go without a
        /// second prompt. It then releases IF's chart list and closes with Result still NO. Any
        /// other answer keeps the dialog open with its edits.
        /// </summary>
        private void Cancel(object sender, RoutedEventArgs e)
        {
            // 入力項目をクリアして、メッセージボックスの表示
            PopupDialog dlgCheckOpenDate;
            dlgCheckOpenDate = new PopupDialog(eDialogType.YESNO, IDS_Q_ENTRYCANCEL, eDialogRet.YES);
            dlgCheckOpenDate.ShowDialog();
            if (dlgCheckOpenDate.result == eDialogRet.YES)
            {
                isWindowAlive = false;
                closeDentalList();  /* DC内存開放 */
                Close();
            }
        }

        /// <summary>
        /// Takes CancelEventArgs so it can stop a close. When isWindowAlive is already false, the
        /// close came from SaveAndClose or Cancel and passes straight through. Otherwise the user
        /// is asked: YES releases the chart list and lets the window close with Result NO, and any
        /// other answer cancels the close.
        /// </summary>
        private void CloseButtonClick(object sender, CancelEventArgs e)
        {
            if (!isWindowAlive)
            {
                return;
            }

            //入力項目をクリアして、メッセージ表示
            PopupDialog dlgCheckOpenDate;
            dlgCheckOpenDate = new PopupDialog(eDialogType.YESNO, IDS_Q_ENTRYCANCEL, eDialogRet.YES);
            dlgCheckOpenDate.ShowDialog();

            // 「はい」をクリックした場合
            if (dlgCheckOpenDate.result == eDialogRet.YES)
            {
                closeDentalList();
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Releases the list that the constructor built with MakeDentalChartList. Save, a confirmed
        /// Cancel and a confirmed close each call it once.
        /// </summary>
        private void closeDentalList()
        {
            IF.ClearDentalChartList();
        }
    }
}
