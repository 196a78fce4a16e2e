/// <summary>
/// Holds one result row as six strings: a user id, the counts searchCnt, exactMatchCnt, repairCnt
/// and noCoutCnt, and a score. All are stored exactly as passed, so any number formatting has to
/// happen before construction.
/// </summary>
public class SearchResult
    {
        public string userId { get; set; }
        public string searchCnt{ get; set; }
        public string exactMatchCnt { get; set; }
        public string repairCnt { get; set; }
        public string noCoutCnt { get; set; }
        public string score { get; set; }
        public SearchResult(string userId, string searchCnt, string exactMatchCnt,  string repairCnt, string noCoutCnt, string score)
        {
            this.userId = userId;
            this.searchCnt = searchCnt;
            this.exactMatchCnt = exactMatchCnt;
            this.repairCnt =repairCnt;
            this.noCoutCnt = noCoutCnt;
            this.score = score;
        }
    }
