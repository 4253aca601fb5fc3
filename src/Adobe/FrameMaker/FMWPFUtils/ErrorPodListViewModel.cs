/*
 * Keeps the full list of parser results, per-type lists built on demand, the active type filter
 * and a text search that steps through whatever list is on display. Setting Errors marks the model
 * dirty; GetDisplayList rebuilds the per-type lists when dirty, picks one by filter, makes it the
 * search context and resets the search. SearchCommand then runs PerformSearch, which steps through
 * 1-based match positions from FindMatches and wraps back to the first match after the last,
 * leaving the result in SearchIndex. Changing SearchText or calling GetDisplayList drops the
 * current position, so the next search rescans.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

using System.Windows.Input;

namespace Adobe.FrameMaker.FMWPFUtils
{
    public class ErrorPodListViewModel
    {
        private List<ErrorPodListViewNode> _errors;
        private List<ErrorPodListViewNode> _onlyErrors;
        private List<ErrorPodListViewNode> _onlyWarnings;
        private List<ErrorPodListViewNode> _onlyMessages;

        /// <summary>
        /// List that FindMatches scans; it is the list last returned by GetDisplayList.
        /// </summary>
        private List<ErrorPodListViewNode> _searchContext;
        private readonly ICommand _searchCommand;
        /// <summary>
        /// Current place among the matches; null makes the next search rescan.
        /// </summary>
        private IEnumerator<int> _matchingErrorEnumerator;
        /// <summary>
        /// True when the error list has changed since the per-type lists were built.
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// Cast from SetFilter's int; -1 or any value outside the enum means no filter.
        /// </summary>
        public ErrorPodListViewNode.ErrorPodListViewNodeType _filter;

        IList<int> errIndexes = new List<int>();
        private string _searchText = string.Empty;

        public ErrorPodListViewModel()
        {
            _errors = new List<ErrorPodListViewNode>();
            _onlyErrors = new List<ErrorPodListViewNode>();
            _onlyWarnings = new List<ErrorPodListViewNode>();
            _onlyMessages = new List<ErrorPodListViewNode>();
            _filter = (ErrorPodListViewNode.ErrorPodListViewNodeType)(-1);  // indicate no filter scheme in place.
            _searchCommand = new SearchErrorCommand(this);
            _searchContext = _errors;
            SearchIndex = -1;

            errIndexes.Clear();
        }




        public List<ErrorPodListViewNode> Errors
        {
            get { return this._errors; }
            set { this._errors = value; Dirty = true; }
        }

        public List<ErrorPodListViewNode> OnlyErrors
        {
            get { return this._onlyErrors; }
        }

        public List<ErrorPodListViewNode> OnlyWarnings
        {
            get { return this._onlyWarnings; }
        }

        public List<ErrorPodListViewNode> OnlyMessages
        {
            get { return this._onlyMessages; }
        }


        public void UpdateLists()
        {
            // FindAll returns new lists, so lists read earlier through OnlyErrors and the other
            // getters are not updated.
            _onlyErrors = _errors.FindAll(e => e.ErrType == ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Error);
            _onlyWarnings = _errors.FindAll(e => e.ErrType == ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Warning);
            _onlyMessages = _errors.FindAll(e => e.ErrType == ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Message);
            Dirty = false;
        }

        public List<ErrorPodListViewNode> GetDisplayList()
        {
            if (Dirty)
                UpdateLists();
            List<ErrorPodListViewNode> list = _errors;
            switch (_filter)
            {
                case ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Error:
                    list = _onlyErrors;
                    break;
                case ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Message:
                    list = _onlyMessages;
                    break;
                case ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Warning:
                    list = _onlyWarnings;
                    break;
                default:
                    list = _errors;
                    break;
            }
            // The chosen list becomes the search context and the search is reset, so any display
            // change starts searching from the first match.
            _searchContext = list;
            // Null always gets past the setter's equality guard, so this forces a reset even when
            // the text was already null.
            SearchText = null;
            SearchIndex = -1;
            return _searchContext;
        }

        /// <summary>
        /// Each read recomputes the list and resets the search, the same as GetDisplayList.
        /// </summary>
        public List<ErrorPodListViewNode> DisplayList {
            get {
                return GetDisplayList();
            }
        }

        public void SetFilter(int filter)
        {
            // Only records the filter; GetDisplayList must be called to see the effect.
            if (_filter == (ErrorPodListViewNode.ErrorPodListViewNodeType)filter)
                return;
            _filter = (ErrorPodListViewNode.ErrorPodListViewNodeType)filter;
        }

        public ICommand SearchCommand
        {
            get { return _searchCommand; }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Setting the same non-null text keeps the position, so repeated searches step to
                // the next match; null or new text starts over.
                if (value != null && value == _searchText)
                    return;

                _searchText = value;
                _matchingErrorEnumerator = null;
                SearchIndex = -1;
                errIndexes.Clear();
                 
            }
        }

        public int SearchIndex { get; set; }

        private void PerformSearch()
        {
            // Example: with matches at 2 and 5, calls give 2, then 5; then MoveNext fails, the
            // matches are rebuilt, and the search wraps back to 2.
            if (_matchingErrorEnumerator == null || !_matchingErrorEnumerator.MoveNext())
                VerifyMatchingErrorEnumerator();
            SearchIndex = _matchingErrorEnumerator.Current;
        }

        private void VerifyMatchingErrorEnumerator()
        {
            IEnumerable<int> errIndices = FindMatches(_searchText);
            _matchingErrorEnumerator = errIndices.GetEnumerator();
            // Moves onto the first match so PerformSearch can read Current directly.
            _matchingErrorEnumerator.MoveNext();
        }

        private IEnumerable<int> FindMatches(string searchText)
        {
            IList<int> errIndexes = new List<int>();
            // Positions start at 1, leaving 0 to mean no match in the view's ExecuteSearch.
            int i = 1;
            foreach (ErrorPodListViewNode err in _searchContext)
            {
                if (err.ContainsText(searchText))
                    errIndexes.Add(i);
                ++i;
            }
            return errIndexes;
        }

        private class SearchErrorCommand : ICommand
        {
            private readonly ErrorPodListViewModel _errorList;

            public SearchErrorCommand(ErrorPodListViewModel err)
            {
                _errorList = err;
            }

            /// <summary>
            /// Search is always available, so CanExecuteChanged is never raised and added handlers
            /// are dropped.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public void Execute(object parameter)
            {
                _errorList.PerformSearch();
            }
        }
    }
}
