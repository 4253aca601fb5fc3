/*
 * Hosts a WPF list of parser results: callers push errors, a type filter and search text in, and
 * the control hands them to an ErrorPodListViewModel and rebinds listView.DataContext to the list
 * the model returns. Item selection, double-click and the Enter key are passed to the static
 * FMUtilsTasker.TaskExecuter so the host can select the matching spot in the XML document.
 * Clicking a column header sorts the item view on one key and marks that header with a
 * SortAdorner. Dragging a header's gripper is held to a minimum column width. The searchingError
 * flag is shared by ExecuteSearch and the selection handler so the host can tell which selections
 * came from a search.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.ComponentModel;

namespace Adobe.FrameMaker.FMWPFUtils
{
    /// <summary>
    /// Interaction logic for ErrorPodListView.xaml
    /// </summary>
    public partial class ErrorPodListView : UserControl
    {
        /// <summary>
        /// Holds the filter and search state; methods that change the error list or the filter
        /// rebind DataContext to its GetDisplayList result.
        /// </summary>
        ErrorPodListViewModel _errorPodViewModel;
        /// <summary>
        /// True only while ExecuteSearch sets SelectedItem; OnListViewItemSelected reads it.
        /// </summary>
        bool searchingError = false;
        /// <summary>
        /// Header and arrow of the current sort; both are null until the first header click and are
        /// replaced together on each click.
        /// </summary>
        GridViewColumnHeader _CurSortCol = null;
        SortAdorner _CurAdorner = null;
        /// <summary>
        /// Last item that raised the Selected event; the Enter key acts on it.
        /// </summary>
        private ListViewItem currentlySelectedListViewItem;

        public ErrorPodListView()
        {
            InitializeComponent();
            _errorPodViewModel = new ErrorPodListViewModel();
            // Passing true means Selected events are received even when already marked handled, so
            // selection bubbling up from any ListViewItem reaches OnListViewItemSelected.
            AddHandler(ListViewItem.SelectedEvent, new RoutedEventHandler(OnListViewItemSelected), true);
            // Catches gripper drags from every column header, with the same handled-events flag,
            // so widths can be clamped.
            this.listView.AddHandler(System.Windows.Controls.Primitives.Thumb.DragDeltaEvent, 
                new DragDeltaEventHandler(Thumb_DragDelta), true);
            listView.Items.Clear();
            currentlySelectedListViewItem = null;

            SetDlgSkinColor(214, 214, 214);
        }


        public void SetDlgSkinColor(int r, int g, int b)
        {
            // Components are cast to byte unchecked, so values outside 0-255 wrap; for example,
            // 300 becomes 44.
            SolidColorBrush bkColor = new SolidColorBrush(
                System.Windows.Media.Color.FromArgb(255, (byte)r, (byte)g, (byte)b));
            this.parentGrid.Background = bkColor;
            this.Background = bkColor;
        }
        

        public void SetCurrentPath(string path)
        {
        }

        public void SetParseErrors(IList<ErrorPodListViewNode> errorList)
        {
            // Copies the caller's list, so later changes to errorList don't reach the display;
            // Dirty makes GetDisplayList rebuild the per-type lists.
            _errorPodViewModel.Errors = new List<ErrorPodListViewNode>(errorList);
            _errorPodViewModel.Dirty = true;
            // GetDisplayList also discards any search in progress.
            listView.DataContext = _errorPodViewModel.GetDisplayList();
        }

        public void SetFilter(int filter)
        {
            // The int follows the node type enum order: 0 errors, 1 warnings, 2 messages; any
            // other value shows all results.
            _errorPodViewModel.SetFilter(filter);
            this.listView.DataContext = _errorPodViewModel.GetDisplayList();
        }

        public void SetSearchText(string text)
        {
            // Only stores the text; an unchanged non-null text keeps the current match position,
            // so the next ExecuteSearch continues from it.
            _errorPodViewModel.SearchText = text;
        }

        public void ExecuteSearch(string text)
        {
            _errorPodViewModel.SearchText = text;
            _errorPodViewModel.SearchCommand.Execute(null);
            int errIndex = _errorPodViewModel.SearchIndex;
            // Setting SelectedItem raises the selected event synchronously. The flag must be set
            // first so the host is told this selection came from a search.
            searchingError = true;
            // SearchIndex is a 1-based position in the bound list, so 0 means no match and nothing
            // is selected.
            if (errIndex != 0)
            {
                // Example: SearchIndex 3 selects element 2 of the list held in DataContext.
                listView.SelectedItem = (listView.DataContext as List<ErrorPodListViewNode>)[errIndex - 1];
                listView.ScrollIntoView(listView.SelectedItem);
            }
            searchingError = false;
        }

        public void Clear()
        {
            _errorPodViewModel.Errors = new List<ErrorPodListViewNode>();
            _errorPodViewModel.Dirty = true;
            this.listView.DataContext = _errorPodViewModel.GetDisplayList();
        }

        void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // OriginalSource is the gripper Thumb inside a column header's template; its templated
            // parent is the header being resized.
            Thumb t = e.OriginalSource as Thumb;  // This is our Thumb clicked (down).
            GridViewColumnHeader g = t.TemplatedParent as GridViewColumnHeader;
            if (null == g)
                return;
            // The first column may shrink to 70 units and every other column to 100; a narrower
            // width is reset on each drag step.
            if (((sender as ListView).View as GridView).Columns[0] == g.Column)
            {
                if (g.Column.ActualWidth < 70)
                {
                    g.Column.Width = 70;
                }
            }
            else if (g.Column.ActualWidth < 100)
            {
                g.Column.Width = 100;
            }
        }

        void OnListViewItemSelected(object sender, RoutedEventArgs e)
        {
            var lvi = e.OriginalSource as ListViewItem;
            if (lvi != null)
            {
                currentlySelectedListViewItem = lvi;
                var errNode = lvi.DataContext as ErrorPodListViewNode;
                if (errNode != null)
                {
                    currentlySelectedListViewItem.BringIntoView();
                    // The flag is inverted: during a search the host is told not to care about its
                    // current selection.
                    FMUtilsTasker.TaskExecuter.SetSelectionOnXmlDoc(errNode, !searchingError);
                }
            }
        }

        void processDoubleClickOnItem(ListViewItem item)
        {
            ErrorPodListViewNode selectedItem = item.DataContext as ErrorPodListViewNode;
            if (selectedItem == null)
                return;
            FMUtilsTasker.TaskExecuter.MakeFocusedSelectiononXmlDoc(selectedItem);
        }


        void OnLVItemDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var lvi = sender as ListViewItem;
            // Double-clicks on unselected items are ignored; Handled stops the event from going
            // further.
            if (lvi == null || !lvi.IsSelected)
                return;
            processDoubleClickOnItem(lvi);
            e.Handled = true;
        }

        private void listView_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Input.Key keyPressed = e.Key;
            if (currentlySelectedListViewItem != null)
            {
                // Enter acts like a double-click on the item last reported by the Selected event.
                if (keyPressed == System.Windows.Input.Key.Return)
                {
                    processDoubleClickOnItem(currentlySelectedListViewItem);
                    e.Handled = true;
                }
            }

        }

        private void lvHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader clickedHeader = e.OriginalSource as GridViewColumnHeader;
            if (clickedHeader == null)  // Column was not clicked on, we are out of here
                return;
  
            GridViewColumn clickedCol = clickedHeader.Column;
            if (clickedCol == null)     // Col header only, leave.
                return;

            // We are sorting by Type if the user clicked on the Type column header.
            // Otherwise we sort by whatever value is setup in the .xaml file.

            string sortBy;
            // The first column sorts on the node's TypeString text; every other column needs a
            // DisplayMemberBinding whose path names the property to sort on.
            if (((sender as ListView).View as GridView).Columns[0] == clickedCol)
                sortBy = "TypeString";
            else
                sortBy = (clickedCol.DisplayMemberBinding as Binding).Path.Path;

            // Only one sort key is kept: the previous header's arrow is removed and all sort
            // descriptions are cleared before the new one is added.
            if (_CurSortCol != null)                                // reset previous highlighted header column
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                this.listView.Items.SortDescriptions.Clear();
            }

            ListSortDirection dir = ListSortDirection.Ascending;

            // Repeated clicks on one header alternate: the first click sorts ascending, the second
            // descending, the third ascending again; switching to another header starts ascending.
            if (_CurSortCol == clickedHeader)
            {
                if (_CurAdorner == null || _CurAdorner.Direction == ListSortDirection.Ascending)
                    dir = ListSortDirection.Descending;    // Desc if clicked twice
            }


            _CurSortCol = clickedHeader;
            _CurAdorner = new SortAdorner(_CurSortCol, dir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            // Sorting applies to the items view, so the bound list keeps its order, and search
            // positions refer to that order.
            this.listView.Items.SortDescriptions.Add(new SortDescription(sortBy, dir));

        }

        private void lvItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

    }
}
