/*
 * Describes one parser result: its severity, description, document path and start and end
 * positions. It also gives a display label for the severity and a short file name taken from the
 * path. ContainsText is the match test that the list model's search uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Adobe.FrameMaker.FMWPFUtils
{
    // ErrorPodListViewNode class, which represents the structure of each parser result
    public class ErrorPodListViewNode
    {
        public static int CharLimit = 100;
        public enum ErrorPodListViewNodeType { ErrorPod_Error, ErrorPod_Warning, ErrorPod_Message };
        string _docPath;

        /// <summary>
        /// The constructor sets this to ErrorPod_Error.
        /// </summary>
        public ErrorPodListViewNode.ErrorPodListViewNodeType ErrType { get; set; }
        public string NodeType { get; set; }
        public string Description { get; set; }   // Description of the error, warning or message  
        public int StartLinePos { get; set; }
        public int StartCharPos { get; set; }
        public int LastLinePos { get; set; }
        public int LastCharPos { get; set; }

        /// <summary>
        /// Any value other than Error or Warning reads as Message; the list view sorts its first
        /// column on this text.
        /// </summary>
        public string TypeString  // these strings are used for the user's ref when displaying only errors etc..
        {
            get{
                if (ErrType == ErrorPodListViewNodeType.ErrorPod_Error) return "Error";
                else if (ErrType == ErrorPodListViewNodeType.ErrorPod_Warning) return "Warning";
                else return "Message";               
            }
        }

        public string ToolTip { get; set; }

        List<ErrorPodListViewNode> _results = new List<ErrorPodListViewNode>();
        public List<ErrorPodListViewNode> Results
        {
            get { return _results; }
            set { _results = value; }
        }

        public ErrorPodListViewNode()
        {
            ErrType = ErrorPodListViewNodeType.ErrorPod_Error;
            StartLinePos = StartCharPos = LastCharPos = LastLinePos = 0;
            IsSelected = false;
        }

        public string DocNameFull
        {
            get { return this._docPath; }
            set { this._docPath = value; }
        }

        public string DocNameShort
        {
            get
            {
                // A path ending in a backslash, ignoring surrounding spaces, has no file part, so
                // the short name is empty.
                if (_docPath.Trim().EndsWith(@"\"))
                    return string.Empty;
                int last = _docPath.LastIndexOf('\\');
                if (last == -1)
                    return _docPath;
                return _docPath.Substring(last + 1);
            }
        }

        public bool IsSelected { get; set; }

        public bool ContainsText(string text)
        {
            // Null or empty text never matches, so an empty search finds nothing.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(Description))
                return false;

            // Case-insensitive substring test, so "TAG" matches "Unknown tag".
            return Description.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1;
        }


    }




}
