/*
 * Tests ErrorPodListViewModel's filtering and search stepping, driving the model with the same
 * calls the view makes. Filtering sets a filter code and reads GetDisplayList; searching sets
 * SearchText, executes SearchCommand and reads SearchIndex. Each test loads the same four rows (an
 * error, a warning, a message and a second error) and sets Dirty after assigning Errors.
 */
using System.Collections.Generic;
using Adobe.FrameMaker.FMWPFUtils;
using Xunit;

namespace FMWPFUtils.Tests
{
    public class ErrorPodListViewModelTests
    {
        static ErrorPodListViewNode Node(ErrorPodListViewNode.ErrorPodListViewNodeType type, string description)
        {
            return new ErrorPodListViewNode { ErrType = type, Description = description, DocNameFull = @"C:\docs\a.xml" };
        }

        static readonly ErrorPodListViewNode Error = Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Error, "Missing title");
        static readonly ErrorPodListViewNode Warning = Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Warning, "Empty para");
        static readonly ErrorPodListViewNode Message = Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Message, "Parsed title page");
        static readonly ErrorPodListViewNode SecondError = Node(ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Error, "Bad TITLE attribute");

        // Drives the model as ErrorPodListView.SetFilter does.
        static List<ErrorPodListViewNode> Show(ErrorPodListViewModel model, int filter)
        {
            model.SetFilter(filter);
            return model.GetDisplayList();
        }

        [Fact]
        public void FilterShowsOnlyRowsOfTheChosenKind()
        {
            var model = new ErrorPodListViewModel();
            model.Errors = new List<ErrorPodListViewNode> { Error, Warning, Message, SecondError };
            model.Dirty = true;

            // Code 0 keeps both errors in their original order, and -1 returns all four rows.
            Assert.Equal(new[] { Error, SecondError }, Show(model, 0));
            Assert.Equal(new[] { Warning }, Show(model, 1));
            Assert.Equal(new[] { Message }, Show(model, 2));
            Assert.Equal(new[] { Error, Warning, Message, SecondError }, Show(model, -1));

            // Filter 1 stays in place while the rows are swapped. The next GetDisplayList, with no
            // new SetFilter, still shows only warnings and keeps the duplicate.
            Show(model, 1);
            model.Errors = new List<ErrorPodListViewNode> { Message, Warning, Warning };
            model.Dirty = true;
            Assert.Equal(new[] { Warning, Warning }, model.GetDisplayList());
            Assert.Empty(Show(model, 0));
        }

        // Drives the model as ErrorPodListView.ExecuteSearch does.
        static int Step(ErrorPodListViewModel model, string text)
        {
            model.SearchText = text;
            model.SearchCommand.Execute(null);
            return model.SearchIndex;
        }

        [Fact]
        public void SearchStepsThroughMatchesAndWraps()
        {
            var model = new ErrorPodListViewModel();
            model.Errors = new List<ErrorPodListViewNode> { Error, Warning, Message, SecondError };
            model.Dirty = true;
            // Builds the display list before the first search steps through it.
            model.GetDisplayList();

            // Matching ignores case, and the index counts from 1. "title" hits row 1 (Missing
            // title), row 3 (Parsed title page) and row 4 (Bad TITLE attribute), then wraps back
            // to 1.
            Assert.Equal(1, Step(model, "title"));
            Assert.Equal(3, Step(model, "title"));
            Assert.Equal(4, Step(model, "title"));
            Assert.Equal(1, Step(model, "title"));
            // New text starts over: "PARA" finds Empty para at 2, while text with no match, or
            // empty text, gives 0.
            Assert.Equal(2, Step(model, "PARA"));
            Assert.Equal(0, Step(model, "table"));
            Assert.Equal(0, Step(model, "table"));
            Assert.Equal(0, Step(model, string.Empty));

            Assert.Equal(1, Step(model, "title"));
            // Rebuilding the display list resets SearchIndex to -1, so the next search starts
            // again from the top.
            model.GetDisplayList();
            Assert.Equal(-1, model.SearchIndex);
            Assert.Equal(1, Step(model, "title"));
        }
    }
}
