/*
 * Hosts an ErrorPodListView in a WPF window so it can be tried by hand. Main installs a
 * TitleTaskExecuter on FMUtilsTasker and loads five sample rows over three files. It then wires
 * toolbar buttons and a search box to the view's SetFilter, ExecuteSearch and Clear. Each call the
 * executer receives rewrites the window title, so selecting or opening a row shows up without a
 * real document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Adobe.FrameMaker.FMWPFUtils;

namespace HostExample
{
    /// <summary>
    /// A host's side of the view: it is told which row was selected or opened.
    /// </summary>
    class TitleTaskExecuter : IFMUtilsTaskExecuter
    {
        readonly Window _window;

        public TitleTaskExecuter(Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Interface members this host does not use do nothing or return fixed values, 0 and null.
        /// </summary>
        public void dosomething() { }
        public int GetActiveDocIntProp(string prop) { return 0; }
        public string GetActiveDocStringProp(string prop) { return null; }

        public void SetSelectionOnXmlDoc(ErrorPodListViewNode selectedItem, bool careAboutCurrentSelection = true)
        {
            // Shows Description and the flag as passed, e.g. "Selected: Empty <para> element
            // (careAboutCurrentSelection = True)". A null node throws NullReferenceException on
            // the Description read.
            _window.Title = "Selected: " + selectedItem.Description + " (careAboutCurrentSelection = " + careAboutCurrentSelection + ")";
        }

        public void MakeFocusedSelectiononXmlDoc(ErrorPodListViewNode selectedItem)
        {
            // Uses DocNameFull, the full path, e.g. "Opened: Parsed chapter2.xml in
            // C:\docs\chapter2.xml".
            _window.Title = "Opened: " + selectedItem.Description + " in " + selectedItem.DocNameFull;
        }
    }

    static class Program
    {
        static ErrorPodListViewNode Node(ErrorPodListViewNode.ErrorPodListViewNodeType type, string description, string path)
        {
            return new ErrorPodListViewNode { ErrType = type, Description = description, DocNameFull = path };
        }

        static void AddButton(Panel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, Margin = new Thickness(2) };
            button.Click += click;
            panel.Children.Add(button);
        }

        /// <summary>
        /// WPF requires the thread that runs the window to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var window = new Window { Title = "ErrorPodListView host", Width = 700, Height = 400 };
            FMUtilsTasker.TaskExecuter = new TitleTaskExecuter(window);

            var errorPod = new ErrorPodListView();
            // There are two errors, two warnings and one message spread over three files, so the
            // Errors and Warnings filters each keep two rows and Messages keeps one.
            errorPod.SetParseErrors(new[]
            {
                Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Error, "Element <title> is missing", @"C:\docs\chapter1.xml"),
                Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Warning, "Empty <para> element", @"C:\docs\chapter1.xml"),
                Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Message, "Parsed chapter2.xml", @"C:\docs\chapter2.xml"),
                Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Error, "Attribute id is not unique", @"C:\docs\chapter2.xml"),
                Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Warning, "Unknown attribute in <para>", @"C:\docs\chapter3.xml"),
            });

            var bar = new StackPanel { Orientation = Orientation.Horizontal };
            // Filter codes are -1 for every row, 0 for errors, 1 for warnings and 2 for messages,
            // the same codes the model tests use.
            AddButton(bar, "All", (s, e) => errorPod.SetFilter(-1));
            AddButton(bar, "Errors", (s, e) => errorPod.SetFilter(0));
            AddButton(bar, "Warnings", (s, e) => errorPod.SetFilter(1));
            AddButton(bar, "Messages", (s, e) => errorPod.SetFilter(2));
            var search = new TextBox { Width = 200, Margin = new Thickness(2) };
            // Only Enter runs a search. Pressing Enter again with the same text steps to the next
            // match and wraps around, as the model tests expect.
            search.KeyDown += (s, e) => { if (e.Key == Key.Enter) errorPod.ExecuteSearch(search.Text); };
            bar.Children.Add(search);
            AddButton(bar, "Clear", (s, e) => errorPod.Clear());

            var root = new DockPanel();
            DockPanel.SetDock(bar, Dock.Top);
            root.Children.Add(bar);
            // This is added last, so the DockPanel's last-child fill gives the list all the space
            // below the toolbar.
            root.Children.Add(errorPod);
            window.Content = root;
            // Run blocks until the window closes.
            new Application().Run(window);
        }
    }
}
