/*
 * Tests ErrorPodListViewNode's display strings and the column header texts read from the
 * resources.
 */
using Adobe.FrameMaker.FMWPFUtils;
using FMWPFUtils.Properties;
using Xunit;

namespace FMWPFUtils.Tests
{
    public class ErrorPodListViewNodeTests
    {
        [Fact]
        public void ColumnHeadersResolveFromTheEmbeddedResource()
        {
            // The three list column headers as read from Resources_FMWPFUtils.
            Assert.Equal("Type", Resources_FMWPFUtils.TypeStr);
            Assert.Equal("Description", Resources_FMWPFUtils.DescriptionStr);
            Assert.Equal("Filename", Resources_FMWPFUtils.FilenameStr);
        }

        [Fact]
        public void TypeStringNamesEachKind()
        {
            // A new node with no ErrType set reads as "Error".
            var node = new ErrorPodListViewNode();
            Assert.Equal("Error", node.TypeString);
            node.ErrType = ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Warning;
            Assert.Equal("Warning", node.TypeString);
            node.ErrType = ErrorPodListViewNode.ErrorPodListViewNodeType.ErrorPod_Message;
            Assert.Equal("Message", node.TypeString);
        }

        [Fact]
        public void DocNameShortShowsTheFileNameOnly()
        {
            var node = new ErrorPodListViewNode { DocNameFull = @"C:\docs\a.xml" };
            Assert.Equal("a.xml", node.DocNameShort);
            // A path ending in a separator followed by a space gives an empty name. A bare file
            // name with no folder comes back unchanged.
            node.DocNameFull = @"C:\docs\ ";
            Assert.Equal(string.Empty, node.DocNameShort);
            node.DocNameFull = "a.xml";
            Assert.Equal("a.xml", node.DocNameShort);
        }
    }
}
