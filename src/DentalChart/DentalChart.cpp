// DentalChart64: データベースアクセスＤＬＬ
// 生前・死後の歯科データの保管、入力画面とのやり取り、照合(全体検索・単体検索)を行う。
// 呼び出し側は DentalFinderFree の IF.cs。bool は 4 バイトの BOOL(int)、返す文字列は毎回新しく確保した複製。
#include <algorithm>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <map>
#include <optional>
#include <sstream>
#include <stdexcept>
#include <string>
#include <vector>
#ifdef _WIN32
#include <objbase.h>
#define DC_EXPORT extern "C" __declspec(dllexport)
#else
#define DC_EXPORT extern "C" __attribute__((visibility("default")))
#endif

namespace
{
    const int TEETH = 32;
    const char* DATA_FILE = "DentalData.txt";
    const char* SETUP_FILE = "DentalSetup.txt";

    /// 歯の状態(ToothStatus と同じ並び)
    enum Status { Sound, Filling, Crown, Missing, NoInfo, Exist };

    /// 歯科データ一件
    struct DentalRecord
    {
        bool alive = true;          // true:生前(AM) false:死後(PM)
        int number = 0;             // 種類ごとの番号(1, 2, 3 …)
        std::string key, code;      // ID上位部・下位部
        std::string date, place, summary, name;
        int sex = 0, valid = 1, ageGroup = 0;
        int chart[TEETH];           // 歯の状態 + 1 (1～6)
        int bridge[TEETH] = {}, present[TEETH] = {}, child[TEETH] = {};

        DentalRecord() { std::fill(chart, chart + TEETH, NoInfo + 1); }
        std::string extID() const { return key + "-" + code; }
        const char* kind() const { return alive ? "AM" : "PM"; }
    };

    /// 照合結果(検索元一人に対する候補一人分)
    struct Score
    {
        int candidate = 0;          // 照合用データベース上の位置
        int search = 0, exact = 0, repair = 0, consistent = 0;
        double score = 0;
    };

    std::string projectPath;
    std::vector<DentalRecord> records;
    DentalRecord temp;
    bool tempModify = false;
    std::vector<DentalRecord> chartList;
    std::optional<DentalRecord> browse;
    std::vector<std::string> stringList;
    std::vector<double> setup(100, 0.0);
    int errorID = 0;

    std::vector<DentalRecord> matchInfo;
    std::vector<DentalRecord> matchStore;
    std::map<bool, std::vector<int>> kindMap;
    std::vector<int> anteList, postList;
    std::vector<double> scoreTable;
    bool anteIsAlive = true;
    std::vector<std::vector<std::vector<Score>>> results;   // [検索元][オプション][順位]

    /// 呼び出し側(.NET)が解放する文字列の複製
    char* dup(const std::string& s)
    {
#ifdef _WIN32
        char* p = static_cast<char*>(CoTaskMemAlloc(s.size() + 1));
#else
        char* p = static_cast<char*>(std::malloc(s.size() + 1));
#endif
        std::memcpy(p, s.c_str(), s.size() + 1);
        return p;
    }

    std::string digits(const int (&values)[TEETH])
    {
        std::string s;
        for (int v : values)
        {
            s += static_cast<char>('0' + v);
        }
        return s;
    }

    void readDigits(const std::string& s, int (&values)[TEETH])
    {
        if (s.size() != TEETH)
        {
            throw std::invalid_argument(s);
        }
        for (int i = 0; i < TEETH; i++)
        {
            values[i] = s[i] - '0';
        }
    }

    std::string filePath(const char* name)
    {
        return projectPath + "/" + name;
    }

    /// データファイル用: タブ・改行・円記号を１行に収める
    std::string escape(const std::string& s)
    {
        std::string r;
        for (char c : s)
        {
            switch (c)
            {
            case '\\': r += "\\\\"; break;
            case '\t': r += "\\t"; break;
            case '\n': r += "\\n"; break;
            case '\r': r += "\\r"; break;
            default: r += c; break;
            }
        }
        return r;
    }

    std::string unescape(const std::string& s)
    {
        std::string r;
        for (size_t i = 0; i < s.size(); i++)
        {
            char c = s[i];
            if (c == '\\' && i + 1 < s.size())
            {
                c = s[++i];
                c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
            }
            r += c;
        }
        return r;
    }

    /// 指定した種類のデータ(番号順)
    std::vector<DentalRecord> listOf(bool alive)
    {
        std::vector<DentalRecord> list;
        for (const DentalRecord& r : records)
        {
            if (r.alive == alive)
            {
                list.push_back(r);
            }
        }
        std::stable_sort(list.begin(), list.end(),
            [](const DentalRecord& a, const DentalRecord& b) { return a.number < b.number; });
        return list;
    }

    int findExtID(bool alive, const std::string& extID)
    {
        std::vector<DentalRecord> list = listOf(alive);
        for (size_t i = 0; i < list.size(); i++)
        {
            if (list[i].extID() == extID)
            {
                return static_cast<int>(i);
            }
        }
        return -1;
    }

    template <class T, class F>
    char* textAt(const std::vector<T>& list, int i, F field)
    {
        return dup(i >= 0 && i < static_cast<int>(list.size()) ? field(list[i]) : std::string());
    }

    template <class F>
    char* browseText(F field)
    {
        return dup(browse ? field(*browse) : std::string());
    }

    template <class F>
    char* searchedText(int i, F field)
    {
        return textAt(anteList, i, [&](int k) { return field(matchStore[k]); });
    }

    const std::vector<Score>* ranking(int i, int scoreType)
    {
        if (i < 0 || i >= static_cast<int>(results.size()) || scoreType < 0 || scoreType >= 4)
        {
            return nullptr;
        }
        return &results[i][scoreType];
    }

    const Score* scoreAt(int i, int scoreType, int j)
    {
        const std::vector<Score>* list = ranking(i, scoreType);
        return list && j >= 0 && j < static_cast<int>(list->size()) ? &(*list)[j] : nullptr;
    }

    template <class T>
    T scoreValue(int i, int scoreType, int j, T Score::*field)
    {
        const Score* s = scoreAt(i, scoreType, j);
        return s ? s->*field : T();
    }

    template <class F>
    char* candidateText(int i, int scoreType, int j, F field)
    {
        const Score* s = scoreAt(i, scoreType, j);
        return dup(s ? field(matchStore[s->candidate]) : std::string());
    }

    /// オプション(0:完全一致 1:全修復・欠損一致 2:矛盾なし 3:スコア)ごとの評価値
    double measure(const Score& s, int scoreType)
    {
        switch (scoreType)
        {
        case 0: return s.exact;
        case 1: return s.repair;
        case 2: return s.consistent;
        default: return s.score;
        }
    }

    /// 生前の状態 before のあとに死後の状態 after が来うるか
    bool canFollow(int before, int after)
    {
        switch (before)
        {
        case Filling: return after != Sound;
        case Crown: return after == Crown || after == Missing || after == Exist;
        case Missing: return after == Missing;
        default: return true;
        }
    }
}

// ---------------------------------------------------------------- プロジェクト・エラー

DC_EXPORT void SetProjectPath(const char* path)
{
    projectPath = path ? path : "";
}

DC_EXPORT void ReadProjectData()
{
    errorID = 0;
    records.clear();
    std::ifstream data(filePath(DATA_FILE), std::ios::binary);
    std::string line;
    try
    {
        while (std::getline(data, line))
        {
            std::vector<std::string> f;
            std::istringstream fields(line);
            for (std::string s; std::getline(fields, s, '\t');)
            {
                f.push_back(unescape(s));
            }
            if (f.size() != 15)
            {
                throw std::invalid_argument(line);
            }
            DentalRecord r;
            r.alive = f[0] == "AM";
            r.number = std::stoi(f[1]);
            r.key = f[2];
            r.code = f[3];
            r.sex = std::stoi(f[4]);
            r.valid = std::stoi(f[5]);
            r.ageGroup = std::stoi(f[6]);
            r.date = f[7];
            r.place = f[8];
            r.name = f[9];
            r.summary = f[10];
            readDigits(f[11], r.chart);
            readDigits(f[12], r.bridge);
            readDigits(f[13], r.present);
            readDigits(f[14], r.child);
            records.push_back(r);
        }
    }
    catch (const std::exception&)
    {
        records.clear();
        errorID = 107;
    }

    // 設定: 各行「eSetup番号 値 値 …」(値は番号順に続く)、# 以降は注釈
    std::ifstream setupFile(filePath(SETUP_FILE));
    if (!setupFile)
    {
        errorID = 107;
    }
    while (std::getline(setupFile, line))
    {
        std::istringstream values(line.substr(0, line.find('#')));
        size_t select;
        double value;
        for (values >> select; values >> value; select++)
        {
            if (select < setup.size())
            {
                setup[select] = value;
            }
        }
    }
}

/// 保管データベースを吐き出す
DC_EXPORT void SaveDataBase()
{
    errorID = 0;
    std::ofstream data(filePath(DATA_FILE), std::ios::binary | std::ios::trunc);
    for (const DentalRecord& r : records)
    {
        data << r.kind() << '\t' << r.number << '\t' << escape(r.key) << '\t' << escape(r.code) << '\t'
             << r.sex << '\t' << r.valid << '\t' << r.ageGroup << '\t' << escape(r.date) << '\t'
             << escape(r.place) << '\t' << escape(r.name) << '\t' << escape(r.summary) << '\t'
             << digits(r.chart) << '\t' << digits(r.bridge) << '\t' << digits(r.present) << '\t'
             << digits(r.child) << '\n';
    }
    data.flush();
    if (!data)
    {
        errorID = 103;
    }
}

DC_EXPORT int GetErrorID()
{
    return errorID;
}

DC_EXPORT char* GetErrorMessage(int id)
{
    return dup("データベースエラー(コード" + std::to_string(id) + ")");
}

DC_EXPORT int GetTempSetupIntData(int select)
{
    return select >= 0 && select < static_cast<int>(setup.size()) ? static_cast<int>(setup[select]) : 0;
}

DC_EXPORT double GetTempSetupDoubleDataPro(int select)
{
    return select >= 0 && select < static_cast<int>(setup.size()) ? setup[select] : 0.0;
}

// ---------------------------------------------------------------- 入力(テンポラリ歯科データ)

DC_EXPORT void SetTempDentalData(int field, int idata, const char* sdata)
{
    std::string s = sdata ? sdata : "";
    if (field >= 2 && field < 2 + 4 * TEETH)
    {
        // 歯の状態(D)・ブリッジ(B)・資料本人(P)・小児歯(C)の各 32 本
        int* blocks[] = { temp.chart, temp.bridge, temp.present, temp.child };
        int block = (field - 2) / TEETH;
        blocks[block][(field - 2) % TEETH] = block == 0 ? idata + 1 : idata;
        return;
    }
    switch (field)
    {
    case 0: temp.key = s; break;
    case 1: temp.code = s; break;
    case 130: temp.date = s; break;
    case 131: temp.place = s; break;
    case 132: temp.summary = s; break;
    case 134: temp.sex = idata; break;
    case 135: temp.number = idata; break;
    case 136: temp.valid = idata; break;
    case 137: temp.name = s; break;
    case 139: temp.ageGroup = idata; break;
    }
}

DC_EXPORT void SetTempDentalKind(int kind)
{
    temp.alive = kind != 0;
}

/// true:同じ番号のデータを修正 false:新規登録
DC_EXPORT void SetTempDentalProcess(int process)
{
    tempModify = process != 0;
}

/// 歯科データの更新(一時データを元データに上書き)
DC_EXPORT int DoModifyDentalData()
{
    errorID = 0;
    if (tempModify)
    {
        auto it = std::find_if(records.begin(), records.end(),
            [](const DentalRecord& r) { return r.alive == temp.alive && r.number == temp.number; });
        if (it == records.end())
        {
            errorID = 111;
        }
        else
        {
            *it = temp;
        }
    }
    else if (findExtID(temp.alive, temp.extID()) >= 0)
    {
        errorID = 110;
    }
    else
    {
        std::vector<DentalRecord> list = listOf(temp.alive);
        temp.number = list.empty() ? 1 : list.back().number + 1;
        records.push_back(temp);
    }
    temp = DentalRecord();
    tempModify = false;
    return errorID == 0;
}

DC_EXPORT int CheckDentalData(int kind, const char* id)
{
    return findExtID(kind != 0, id ? id : "");
}

// ---------------------------------------------------------------- 一覧・参照

DC_EXPORT int MakeDentalChartList(int kind)
{
    chartList = listOf(kind != 0);
    return 1;
}

DC_EXPORT int GetDentalChartListCount()
{
    return static_cast<int>(chartList.size());
}

DC_EXPORT char* DentalChartGetExtID(int index)
{
    return textAt(chartList, index, [](const DentalRecord& r) { return r.extID(); });
}

DC_EXPORT char* DentalChartGetID(int index)
{
    return textAt(chartList, index, [](const DentalRecord& r) { return std::to_string(r.number); });
}

DC_EXPORT void ClearDentalChartList()
{
    chartList.clear();
}

DC_EXPORT void GetDentalData(int kind, int number)
{
    errorID = 0;
    browse.reset();
    for (const DentalRecord& r : records)
    {
        if (r.alive == (kind != 0) && r.number == number)
        {
            browse = r;
        }
    }
    if (!browse)
    {
        errorID = 108;
    }
}

DC_EXPORT void DentalChartBroClear()
{
    browse.reset();
}

DC_EXPORT char* DentalChartBroGetExtID()
{
    return browseText([](const DentalRecord& r) { return r.extID(); });
}

DC_EXPORT char* DentalChartBroGetSex()
{
    return browseText([](const DentalRecord& r) { return std::to_string(r.sex); });
}

DC_EXPORT char* DentalChartBroGetName()
{
    return browseText([](const DentalRecord& r) { return r.name; });
}

DC_EXPORT char* DentalChartBroGetAgeGroup()
{
    return browseText([](const DentalRecord& r) { return std::to_string(r.ageGroup); });
}

DC_EXPORT char* DentalChartBroGetSummary()
{
    return browseText([](const DentalRecord& r) { return r.summary; });
}

DC_EXPORT char* DentalChartBroGetChart()
{
    return browseText([](const DentalRecord& r) { return digits(r.chart); });
}

DC_EXPORT char* DentalChartBroGetPresent()
{
    return browseText([](const DentalRecord& r) { return digits(r.present); });
}

DC_EXPORT char* DentalChartBroGetCKind()
{
    return browseText([](const DentalRecord& r) { return digits(r.child); });
}

DC_EXPORT char* DentalChartBroGetBridge()
{
    return browseText([](const DentalRecord& r) { return digits(r.bridge); });
}

DC_EXPORT char* DentalChartBroGetPlace()
{
    return browseText([](const DentalRecord& r) { return r.place; });
}

DC_EXPORT char* DentalChartBroGetDate()
{
    return browseText([](const DentalRecord& r) { return r.date; });
}

DC_EXPORT char* DentalChartBroGetValid()
{
    return browseText([](const DentalRecord& r) { return std::to_string(r.valid); });
}

// ---------------------------------------------------------------- 都道府県

DC_EXPORT void MakePlaceList()
{
    stringList = {
        "北海道", "青森県", "岩手県", "宮城県", "秋田県", "山形県", "福島県",
        "茨城県", "栃木県", "群馬県", "埼玉県", "千葉県", "東京都", "神奈川県",
        "新潟県", "富山県", "石川県", "福井県", "山梨県", "長野県", "岐阜県",
        "静岡県", "愛知県", "三重県", "滋賀県", "京都府", "大阪府", "兵庫県",
        "奈良県", "和歌山県", "鳥取県", "島根県", "岡山県", "広島県", "山口県",
        "徳島県", "香川県", "愛媛県", "高知県", "福岡県", "佐賀県", "長崎県",
        "熊本県", "大分県", "宮崎県", "鹿児島県", "沖縄県" };
}

DC_EXPORT int GetStringListCount()
{
    return static_cast<int>(stringList.size());
}

DC_EXPORT char* GetStringListAt(int i)
{
    return textAt(stringList, i, [](const std::string& s) { return s; });
}

DC_EXPORT void ClearStringList()
{
    stringList.clear();
}

// ---------------------------------------------------------------- 一致判定

DC_EXPORT int DentalMatchClear()
{
    matchStore.clear();
    kindMap.clear();
    anteList.clear();
    postList.clear();
    scoreTable.clear();
    results.clear();
    return 1;
}

DC_EXPORT void MatchInfoClear()
{
    matchInfo.clear();
}

/// データベース上のすべてのデータ(両方の種類)をマッチ情報にする
DC_EXPORT void GetAllMatchInfo()
{
    matchInfo = records;
}

DC_EXPORT void CreateDentalMatching()
{
    matchStore = matchInfo;
    std::stable_sort(matchStore.begin(), matchStore.end(),
        [](const DentalRecord& a, const DentalRecord& b) { return a.number < b.number; });
}

DC_EXPORT void DentalMatchMakeKindMap()
{
    kindMap.clear();
    for (size_t i = 0; i < matchStore.size(); i++)
    {
        kindMap[matchStore[i].alive].push_back(static_cast<int>(i));
    }
}

/// 検索元
DC_EXPORT void DentalMatchSetAnteDentalData(int isAlive)
{
    anteList = kindMap[isAlive != 0];
}

/// 照合先と評価表(6×検索元の状態＋照合先の状態)、i は検索元が 0:生前 1:死後
DC_EXPORT void DentalMatchSetPostDentalData(int isAlive, const double* data, int length, int i)
{
    postList = kindMap[isAlive != 0];
    scoreTable.assign(data, data + std::max(length, 0));
    anteIsAlive = i == 0;
}

DC_EXPORT int DentalMatchExecuteMatching(int factor)
{
    results.assign(anteList.size(), std::vector<std::vector<Score>>(4));
    for (size_t i = 0; i < anteList.size(); i++)
    {
        const DentalRecord& ante = matchStore[anteList[i]];
        std::vector<Score> scores;
        for (int c : postList)
        {
            const DentalRecord& post = matchStore[c];
            Score s;
            s.candidate = c;
            for (int t = 0; t < TEETH; t++)
            {
                int a = ante.chart[t] - 1;
                int b = post.chart[t] - 1;
                size_t cell = static_cast<size_t>(6 * a + b);
                if (cell < scoreTable.size())
                {
                    s.score += scoreTable[cell];
                }
                if (a == NoInfo || b == NoInfo)
                {
                    continue;
                }
                s.search++;
                s.exact += a == b;
                s.repair += a == b && (a == Crown || a == Missing);
                s.consistent += anteIsAlive ? canFollow(a, b) : canFollow(b, a);
            }
            s.score *= factor;
            scores.push_back(s);
        }
        for (int k = 0; k < 4; k++)
        {
            results[i][k] = scores;
            std::stable_sort(results[i][k].begin(), results[i][k].end(), [k](const Score& x, const Score& y) {
                if (measure(x, k) != measure(y, k))
                {
                    return measure(x, k) > measure(y, k);
                }
                return matchStore[x.candidate].extID() < matchStore[y.candidate].extID();
            });
        }
    }
    return 1;
}

DC_EXPORT int DentalMatchGetCount()
{
    return static_cast<int>(anteList.size());
}

DC_EXPORT char* DentalMatchGetKind(int i)
{
    return searchedText(i, [](const DentalRecord& r) { return std::string(r.kind()); });
}

DC_EXPORT char* DentalMatchGetExtID(int i)
{
    return searchedText(i, [](const DentalRecord& r) { return r.extID(); });
}

DC_EXPORT char* DentalMatchGetChart(int i)
{
    return searchedText(i, [](const DentalRecord& r) { return digits(r.chart); });
}

DC_EXPORT char* DentalMatchGetCKind(int i)
{
    return searchedText(i, [](const DentalRecord& r) { return digits(r.child); });
}

DC_EXPORT char* DentalMatchGetPresent(int i)
{
    return searchedText(i, [](const DentalRecord& r) { return digits(r.present); });
}

DC_EXPORT char* DentalMatchGetSex(int i)
{
    return searchedText(i, [](const DentalRecord& r) { return std::to_string(r.sex); });
}

DC_EXPORT int DentalScoreGetCount(int i, int scoreType)
{
    const std::vector<Score>* list = ranking(i, scoreType);
    return list ? static_cast<int>(list->size()) : 0;
}

/// 照合優先度: 一位と同じ評価値の候補の数(候補なしは 0)
DC_EXPORT int DentalScoreGetPriority(int i, int scoreType, int match)
{
    const std::vector<Score>* list = ranking(i, scoreType);
    if (!list || list->empty())
    {
        return 0;
    }
    double best = measure(list->front(), scoreType);
    return static_cast<int>(std::count_if(list->begin(), list->end(),
        [&](const Score& s) { return measure(s, scoreType) == best; }));
}

DC_EXPORT char* DentalScoreGetPairKind(int i, int scoreType, int j)
{
    return candidateText(i, scoreType, j, [](const DentalRecord& r) { return std::string(r.kind()); });
}

DC_EXPORT char* DentalScoreGetExtID(int i, int scoreType, int j)
{
    return candidateText(i, scoreType, j, [](const DentalRecord& r) { return r.extID(); });
}

DC_EXPORT char* DentalScoreGetSex(int i, int scoreType, int j)
{
    return candidateText(i, scoreType, j, [](const DentalRecord& r) { return std::to_string(r.sex); });
}

DC_EXPORT char* DentalScoreGetChart(int i, int scoreType, int j)
{
    return candidateText(i, scoreType, j, [](const DentalRecord& r) { return digits(r.chart); });
}

DC_EXPORT char* DentalScoreGetCKind(int i, int scoreType, int j)
{
    return candidateText(i, scoreType, j, [](const DentalRecord& r) { return digits(r.child); });
}

DC_EXPORT char* DentalScoreGetPresent(int i, int scoreType, int j)
{
    return candidateText(i, scoreType, j, [](const DentalRecord& r) { return digits(r.present); });
}

DC_EXPORT int DentalScoreGetSearchCount(int i, int scoreType, int j)
{
    return scoreValue(i, scoreType, j, &Score::search);
}

DC_EXPORT int DentalScoreGetExactCount(int i, int scoreType, int j)
{
    return scoreValue(i, scoreType, j, &Score::exact);
}

DC_EXPORT int DentalScoreGetRepairCount(int i, int scoreType, int j)
{
    return scoreValue(i, scoreType, j, &Score::repair);
}

DC_EXPORT int DentalScoreGetNoContradictionCount(int i, int scoreType, int j)
{
    return scoreValue(i, scoreType, j, &Score::consistent);
}

DC_EXPORT double DentalScoreGetScore(int i, int scoreType, int j)
{
    return scoreValue(i, scoreType, j, &Score::score);
}
