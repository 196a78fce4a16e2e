/*
 * Declares static P/Invoke bindings to the native DentalChart64.dll, covering project files, setup
 * values, dental records, imports and the matching engine, plus one managed method that drives a
 * full matching run. The class has no fields, so all state lives in the library between calls:
 * built lists, the temporary record, setup containers and match results. The managed side reads
 * that state back by count and index. Failures surface as bool returns or through GetErrorID, and
 * DataBaseError uses GetErrorMessage here for codes it does not know.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;



namespace DentalFinderFree
{
    /// <summary>
    /// データベースアクセスＤＬＬのインターフェース
    /// </summary>

    class IF
    {
        #region ファイル情報

        /// <summary>
        ///  一時設定のクリア
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ClearDoModifyDentalData")]
        public static extern bool ClearDoModifyDentalData();

        /// <summary>
        ///  テンポラリ設定情報のクリア
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ClearSetupInf")]
        public static extern bool ClearSetupInf();

        /// <summary>
        /// DentalChart::DentalChartGetBridge
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetBridge")]
        public static extern string DentalChartGetBridge(int index);

        /// <summary>
        /// DentalChart::DentalChartGetChart
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetChart")]
        public static extern string DentalChartGetChart(int index);


        /// <summary>
        /// DentalChart::DentalChartGetExtID
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetExtID")]
        public static extern string DentalChartGetExtID(int index);

        /// <summary>
        /// DentalChart::DentalChartGetID
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetID")]
        public static extern string DentalChartGetID(int index);

        /// <summary>
        /// DentalChart::DentalChartGetKind
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetKind")]
        public static extern string DentalChartGetKind(int index);

        /// <summary>
        /// DentalChart::DentalChartGetPresent
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetPresent")]
        public static extern string DentalChartGetPresent(int index);

        /// <summary>
        /// DentalChart::DentalChartGetValid
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartGetValid")]
        public static extern string DentalChartGetValid(int index);


        /// <summary>
        /// 歯科データの更新（一時データを元データに上書き）
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DoModifyDentalData")]
        public static extern bool DoModifyDentalData();

        /// <summary>
        /// 作成済みリストの件数の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetDentalChartListCount")]
        public static extern int GetDentalChartListCount();

        /// <summary>
        /// プロジェクト名の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetProjectName")]
        public static extern string GetProjectName();
 

        /// <summary>
        /// プロジェクトパスの取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetProjectPath")]
        public static extern string GetProjectPath();

        /// <summary>
        /// テンポラリ設定情報の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetTempSetup")]
        public static extern int GetTempSetup();

        /// <summary>
        /// テンポラリ設定情報の取得Bool
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetTempSetupBoolData")]
        public static extern bool GetTempSetupBoolData(int select);

        /// <summary>
        /// テンポラリ設定情報の取得Int
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetTempSetupIntData")]
        public static extern int GetTempSetupIntData(int select);

        /// <summary>
        /// 音響照合用設定情報の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetTempSetupPro")]
        public static extern int GetTempSetupPro();

        /// <summary>
        /// テンポラリ設定情報の取得string
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetTempSetupStringData")]
        public static extern string GetTempSetupStringData(int select);
        
        /// <summary>
        /// データベース情報挿入
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "Ins2recSetup")]
        public static extern void Ins2recSetup();
        
        /// <summary>
        /// プロジェクトデータの読み込み
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ReadProjectData")]
        public static extern void ReadProjectData();

        /// <summary>
        /// 保管データベースを吐き出す　主にCloseとかの時に使いましょう
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SaveDataBase")]
        public static extern void SaveDataBase();

        /// <summary>
        /// テンポラリ設定情報の保存
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SaveTempSetup")]
        public static extern bool SaveTempSetup(int flg);

        /// <summary>
        /// 音響照合用設定情報の保存
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SaveTempSetupPro")]
        public static extern bool SaveTempSetupPro(int flg);

        /// <summary>
        /// プロジェクト名の設定
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetProjectName")]
        public static extern void SetProjectName(string projectName);

        /// <summary>
        /// プロジェクトパスの設定
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetProjectPath")]
        public static extern void SetProjectPath(string projectPath);

        /// <summary>
        /// テンポラリ設定情報をしまうコンテナの設定
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetTempSetupData")]
        public static extern void SetTempSetupData(int select, int idata, double ddata, bool bdata, string sdata);

        /// <summary>
        /// 音響型照合用設定情報をしまうコンテナの設定
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetTempSetupDataPro")]
        public static extern void SetTempSetupDataPro(int select, int idata, double ddata, bool bdata, string sdata);

        /// <summary>
        /// データベースからのリスト作成  入力したものとなるデータも作成
        /// 引数は　true　生資料
        /// 　　　　false 死体
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "MakeDentalChartList")]
        public static extern bool MakeDentalChartList(bool kind);


        /// <summary>
        /// リスト作成用インターフェース
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ChangeMatchInfo")]
        public static extern bool ChangeMatchInfo(bool kind);

        /// <summary>
        /// エラー番号の削除
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ClearErrorID")]
        public static extern void ClearErrorID();

        /// <summary>
        ///  一時情報(現在のデータとは別にデータを保持)の削除
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DelDentalData")]
        public static extern bool DelDentalData(bool kind, int pID);

        /// <summary>
        /// エラーコードに対応するメッセージの獲得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetDataBaseError")]
        public static extern string GetDataBaseError();

        /// <summary>
        /// エラー番号のゲット
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetErrorID")]
        public static extern int GetErrorID();

        /// <summary>
        /// 指定したプライマリIDから詳細情報の確保
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetListMatchInfo")]
        public static extern bool GetListMatchInfo(bool kind, int No);

        /// <summary>
        /// 照合対象群の人数の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetMatchInfoCount")]
        public static extern int GetMatchInfoCount();

        /// <summary>
        /// CSVデータの取り込み
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ImportCSV")]
        public static extern bool ImportCSV(string filePath, string logPath, bool kind);

        /// <summary>
        /// デジタルペンデータの取り込み
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ImportDigitalPen")]
        public static extern bool ImportDigitalPen(string filePath, string logPath, bool kind);
        

        /// <summary>
        /// 指定したリンク情報の区分の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "LinkBroGetKind")]
        public static extern string LinkBroGetKind(int index);

        /// <summary>
        /// 情報の参照状況の設定
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "LinkBroSetAccess")]
        public static extern void LinkBroSetAccess(int index, int value);

        /// <summary>
        /// マッチ情報のクリア
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "MatchInfoClear")]
        public static extern void MatchInfoClear();

        /// <summary>
        /// 現在編集中のデータをDLLの一時記憶領域にしまう
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SaveTempDentalData")]
        public static extern bool SaveTempDentalData();

        /// <summary>
        /// プロジェクトデータの保存
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "WriteProjectData")]
        public static extern void WriteProjectData(bool save);

        #endregion

        #region データ操作


        /// <summary>
        /// 現在編集中のデータを　取りこまれていたDB上のほかの地点のデータと検索し重複がないか確認
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "CheckDentalData")]
        public static extern int CheckDentalData(bool kind, string id);

        /// <summary>
        /// リストのデータから指定した人物の詳細データの獲得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetDentalData")]
        public static extern void GetDentalData(bool kind, int number);

        #endregion
  
        #region データゲッダ

        /// <summary>
        /// DentalChart::DentalChartBroGetBridge
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetBridge")]
        public static extern string DentalChartBroGetBridge();

        /// <summary>
        /// DentalChart::DentalChartBroClear
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroClear")]
        public static extern void DentalChartBroClear();

        /// <summary>
        /// DentalChart::DentalChartBroGetAgeGroup
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetAgeGroup")]
        public static extern string DentalChartBroGetAgeGroup();

        /// <summary>
        /// DentalChart::DentalChartBroGetExtID
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetExtID")]
        public static extern string DentalChartBroGetExtID();

        /// <summary>
        /// DentalChart::DentalChartBroGetName
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetName")]
        public static extern string DentalChartBroGetName();

        /// <summary>
        /// DentalChart::DentalChartBroGetPlace
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetPlace")]
        public static extern string DentalChartBroGetPlace();

        /// <summary>
        /// DentalChart::DentalChartBroGetPresent
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetPresent")]
        public static extern string DentalChartBroGetPresent();

        /// <summary>
        /// DentalChart::DentalChartBroGetSex
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetSex")]
        public static extern string DentalChartBroGetSex();

        /// <summary>
        /// DentalChart::DentalChartBroGetSummary
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetSummary")]
        public static extern string DentalChartBroGetSummary();

        /// <summary>
        /// DentalChart::DentalChartBroGetValid
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetValid")]
        public static extern string DentalChartBroGetValid();

        /// <summary>
        /// DentalChart::DentalChartBroGetChart
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetChart")]
        public static extern string DentalChartBroGetChart();
        /// <summary>
        /// DentalChart::DentalChartBroGetCKind
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetCKind")]
        public static extern string DentalChartBroGetCKind();

        #endregion

        #region データセッタ


        /// <summary>
        /// テンポラリ歯科データの値を編集
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetTempDentalData")]
        public static extern void SetTempDentalData(int eTempDental, int idata, string sdata);

        /// <summary>
        /// テンポラリ歯科データの種類を処理
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetTempDentalKind")]
        public static extern void SetTempDentalKind(bool kind);

        /// <summary>
        /// テンポラリ歯科データの現状を編集
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "SetTempDentalProcess")]
        public static extern void SetTempDentalProcess(bool process);

        #endregion


        #region 市区検索関連

        /// <summary>
        /// DLL内の都道府県を一覧にして詰め込んでおく
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "MakePlaceList")]
        public static extern void MakePlaceList();
        /// <summary>
        /// 保管領域を空にする
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ClearStringList")]
        public static extern void ClearStringList();

        /// <summary>
        /// 保管領域にある文字配列の長さを返す
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetStringListCount")]
        public static extern int GetStringListCount();

        /// <summary>
        /// 保管領域から指定した要素を取得する
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetStringListAt")]
        public static extern string GetStringListAt(int i);

        #endregion


        /// <summary>
        /// DentalChart::DentalChartBroGetDate
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalChartBroGetDate")]
        public static extern string DentalChartBroGetDate();


        #region 一致判定

        /// <summary>
        /// データベース上に存在するすべてのデータに対しマッチデータ（人物名を含んだもの）を設定する
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetAllMatchInfo")]
        public static extern void GetAllMatchInfo();

        /// <summary>
        /// 一致判定用データベースの作成
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "CreateDentalMatching")]
        public static extern void CreateDentalMatching();

        /// <summary>
        /// カウントマップの生成
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchMakeKindMap")]
        public static extern void DentalMatchMakeKindMap();

        /// <summary>
        /// 一致判定用歯科データの生成　生前資料編
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchSetAnteDentalData")]
        public static extern void DentalMatchSetAnteDentalData(Boolean isAlive);

        /// <summary>
        /// 一致判定用歯科データの生成　死後資料編
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchSetPostDentalData")]
        public static extern void DentalMatchSetPostDentalData(Boolean isAlive, double[] data, int length, int i);

        /// <summary>
        /// 補完データの取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetTempSetupDoubleDataPro")]
        public static extern double GetTempSetupDoubleDataPro(int i);

        /// <summary>
        /// 一致判定の実施
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchExecuteMatching")]
        public static extern Boolean DentalMatchExecuteMatching(int factor);

        /// <summary>
        /// 一致判断の判定件数取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetCount")]
        public static extern int DentalMatchGetCount();

        /// <summary>
        /// 一致判定結果の資料区分
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetKind")]
        public static extern string DentalMatchGetKind(int i);

        /// <summary>
        /// 外部IDの取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetExtID")]
        public static extern string DentalMatchGetExtID(int i);

        /// <summary>
        /// 判定結果の件数の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetCount")]
        public static extern int DentalScoreGetCount(int i, int scoreType);

        /// <summary>
        /// データ優先度の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetPriority")]
        public static extern int DentalScoreGetPriority(int i, int scoreType, Boolean match);

        /// <summary>
        /// 判定前の資料区分の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetPairKind")]
        public static extern string DentalScoreGetPairKind(int i, int scoreType, int j);

        /// <summary>
        /// 結果通達のExtidの取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetExtID")]
        public static extern string DentalScoreGetExtID(int i, int scoreType, int j);

        /// <summary>
        /// 判定データの存在件数の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetSearchCount")]
        public static extern int DentalScoreGetSearchCount(int i, int scoreType, int j);

        /// <summary>
        /// 判定データのExact数
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetExactCount")]
        public static extern int DentalScoreGetExactCount(int i, int scoreType, int j);

        /// <summary>
        /// 判定データのRepair数
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetRepairCount")]
        public static extern int DentalScoreGetRepairCount(int i, int scoreType, int j);

        /// <summary>
        /// 判定データの矛盾無し件数
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetNoContradictionCount")]
        public static extern int DentalScoreGetNoContradictionCount(int i, int scoreType, int j);

        /// <summary>
        /// 評価方法ごとのスコア生成
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetScore")]
        public static extern double DentalScoreGetScore(int i, int scoreType, int j);

        #endregion

        #region 最終情報の取得
        /// <summary>
        /// カルテ番号の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetChart")]
        public static extern string DentalMatchGetChart(int i);
        /// <summary>
        /// 登録区分の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetCKind")]
        public static extern string DentalMatchGetCKind(int i);
        /// <summary>
        /// 資料本人区分の獲得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetPresent")]
        public static extern string DentalMatchGetPresent(int i);
        /// <summary>
        /// 性別の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchGetSex")]
        public static extern string DentalMatchGetSex(int i);
        /// <summary>
        /// 性別の取得(照合結果)
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetSex")]
        public static extern string DentalScoreGetSex(int i, int scoreType, int j);
        /// <summary>
        /// カルテ番号の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetChart")]
        public static extern string DentalScoreGetChart(int i, int scoreType, int j);
        /// <summary>
        /// 登録区分の取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetCKind")]
        public static extern string DentalScoreGetCKind(int i, int scoreType, int j);
        /// <summary>
        /// 資料本人区分の獲得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalScoreGetPresent")]
        public static extern string DentalScoreGetPresent(int i, int scoreType, int j);

        /// <summary>
        /// 自分自身の持っている照合データを削除する；
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ClearDentalChartList")]
        public static extern void ClearDentalChartList();

        /// <summary>
        /// 直近に参照したプロジェクトパスからCSVファイルをデータベースへ取り込み
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ImportCSV")]
        public static extern void ImportCSV();

        /// <summary>
        /// 直近に参照したプロジェクトパスからデジタルペンのデータをデータベースへ取り込み
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "ImportDigitalPen")]
        public static extern void ImportDigitalPen();

        /// <summary>
        /// ErrorIDからのエラーメッセージの再取得
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "GetErrorMessage")]
        public static extern string GetErrorMessage(int errorID);

        #endregion

        /// <summary>
        /// Clears the library's matching results; it is the first call of MakeMatchingData. Like
        /// every binding in this class it sets no CharSet, so string arguments and returned strings
        /// cross as ANSI char pointers, the marshaler releases a returned string buffer with
        /// CoTaskMemFree, and a bool return is read as a 4-byte Win32 BOOL. P/Invoke does not check
        /// these signatures against the native exports, so any native change must be mirrored here
        /// exactly.
        /// </summary>
        [DllImport("DentalChart64.dll", EntryPoint = "DentalMatchClear")]
        public static extern bool DentalMatchClear();

        /// <summary>
        /// 一致判定用情報の作成
        /// </summary>
        /// <param name="currentDirection">検索方向</param>
        public static void MakeMatchingData(SearchSettings.SearchDirection currentDirection)
        {
            // Rebuilds all matching data on every call. The four clear calls come first, so the
            // rebuild steps below start from library state emptied in this same run; their results
            // are not checked.
            DentalMatchClear();
            MatchInfoClear();
            // Empties the chart list the library keeps, which its summary describes as the
            // object's own comparison data.
            ClearDentalChartList();
            DentalChartBroClear();
            // The next three calls run in a fixed sequence before any direction-specific input.
            // First match info is set for every record in the database, then the matching data is
            // created, then the kind count map is generated. None takes arguments or returns a
            // status, so nothing here notices if one of them fails.
            GetAllMatchInfo();
            CreateDentalMatching();
            DentalMatchMakeKindMap();

            // Chooses which side supplies the ante-mortem and post-mortem data. Only AliveToDead
            // and DeadToAlive are handled. Any other id leaves the switch without setting data or
            // weights, and the matching below still runs.
            switch (currentDirection.id)
            {
                // Living-person records are compared against dead-person records, weighted by the
                // ScoreA block of settings.
                case SearchSettings.SearchDirection.Direction.AliveToDead:
                    // Thirty-six weights are read from the Pro setup store at consecutive enum
                    // slots, so the ScoreA members must remain one contiguous run of 36 values.
                    double[] a2d = new double[36];
                    for (int x = 0; x < 36; x++)
                    {
                        // The cast turns the enum member into its integer slot and x walks
                        // forward: x = 0 reads eSetup_ScoreA_1 itself, x = 3 reads the slot three
                        // past it, and x = 35 reads the last one.
                        a2d[x] = GetTempSetupDoubleDataPro((int)eSetup.eSetup_ScoreA_1 + x);
                    }
                    // The ante-mortem side is set with true here and the post-mortem side with
                    // false, the reverse of the DeadToAlive branch.
                    DentalMatchSetAnteDentalData(true);
                    // The double array is passed as a pointer to its first element, so the native
                    // side cannot see its length. The explicit 36 tells it how many weights to
                    // read and has to match the array size. The final argument is 0 here and 1 in
                    // the other branch; its meaning is decided inside the library.
                    DentalMatchSetPostDentalData(false, a2d, 36, 0);
                    break;

                // Mirror of the first branch: dead-person records are compared against living
                // ones, weighted by the ScoreB block.
                case SearchSettings.SearchDirection.Direction.DeadToAlive:
                    // Reads the ScoreB block the same way, so those 36 enum members must also be
                    // contiguous.
                    double[] d2a = new double[36];
                    for (int z = 0; z < 36; z++)
                    {
                        // For z = 0 this reads eSetup_ScoreB_1, for z = 35 the slot 35 past it.
                        d2a[z] = GetTempSetupDoubleDataPro((int)eSetup.eSetup_ScoreB_1 + z);
                    }
                    // Flags swap relative to AliveToDead: false for the ante-mortem call, true for
                    // the post-mortem call.
                    DentalMatchSetAnteDentalData(false);
                    // Same pointer-plus-length passing as above, with 1 as the final argument
                    // instead of 0.
                    DentalMatchSetPostDentalData(true, d2a, 36, 1);
                    break;
            }
            // The factor comes from the general setup store via GetTempSetupIntData, while the
            // weights came from the Pro store; moving where either is saved requires changing the
            // matching read here.
            int factor = GetTempSetupIntData((int)eSetup.eSetup_Factor);
            // Runs the match once all inputs are set. Its Boolean result isn't read, so this
            // method returns normally whether matching succeeded or not. Results are then read
            // through the DentalMatch and DentalScore getters by index i, score type and pair
            // index j.
            DentalMatchExecuteMatching(factor);
            // Forces a full garbage collection after the run. It reaches only managed memory, such
            // as the weight array, and frees nothing held inside the native library.
            System.GC.Collect();
        }
    }
}
