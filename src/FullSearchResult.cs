/*
 * Groups a user id and a priority with a list of SearchResult rows; the constructor keeps the
 * given list reference itself rather than a copy.
 */
using System.Collections.Generic;

public class FullSearchResult
    {
        public string userId { get; set; }
        public int priority { get; set; }
        public List<SearchResult> searchResults { get; set; }

        public FullSearchResult(string userId, int priority, List<SearchResult> searchResults)
        {
            this.userId = userId;
            this.priority = priority;
            this.searchResults = searchResults;
        }
    }
