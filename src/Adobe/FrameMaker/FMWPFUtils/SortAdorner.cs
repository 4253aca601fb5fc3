/*
 * Draws a small black triangle near the right edge of a column header to show its sort direction.
 * The list view adds one to each sorted header and reads Direction back to decide the next
 * direction.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Adobe.FrameMaker.FMWPFUtils
{
    public class SortAdorner : Adorner  // The Adorner class serves as the base class for adorner elements.
    {
        public ListSortDirection Direction { get; private set; }

        public SortAdorner(UIElement element, ListSortDirection dir)
            : base(element)
        {
            this.Direction = dir;
        }

        /// <summary>
        /// A 10-by-5 triangle pointing down for ascending; the descending one points up.
        /// </summary>
        static readonly Geometry _AscGeometry = Geometry.Parse("M 0,0 L 10,0 L 5,5 Z");
        static readonly Geometry _DescGeometry = Geometry.Parse("M 0,5 L 10,5 L 5,0 Z");

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // To prevent duplicated arrows high...
            Size s = this.AdornedElement.RenderSize;
            // Headers narrower than 20 units get no arrow.
            if (s.Width < 20)
                return;

            // Example: a 120 by 25 header puts the arrow at (105, 10), 15 units from the right
            // edge and centred vertically.
            drawingContext.PushTransform(new TranslateTransform(AdornedElement.RenderSize.Width - 15, (AdornedElement.RenderSize.Height - 5) / 2));
            drawingContext.DrawGeometry(Brushes.Black, null, this.Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);
            drawingContext.Pop();
        }
    }
}
