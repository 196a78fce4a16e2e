/*
 * Keeps several DataGrids scrolled together. The constructor takes each grid's DG_ScrollViewer
 * part from its applied template, hooks that viewer's ScrollChanged and keeps it in a list. The
 * handler then copies the scrolled viewer's offsets to every other viewer in the list,
 * horizontally, vertically or both as the direction flags say.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace DentalFinderFree
{
    /// <summary>
    /// 複数の DataGrid のスクロール位置を揃える
    /// </summary>
    class DataGridScrollSynchronizer
    {
        private readonly List<ScrollViewer> scrollViewers = new List<ScrollViewer>();
        private readonly SynchronizeDirection direction;

        /// <summary>
        /// テンプレート適用後(ContentRendered など)に作ること
        /// </summary>
        public DataGridScrollSynchronizer(List<DataGrid> grids, SynchronizeDirection direction)
        {
            this.direction = direction;
            foreach (DataGrid grid in grids)
            {
                // FindName gives null when the template has no part of this name, and the
                // subscription on the next line would then throw.
                ScrollViewer scrollViewer = (ScrollViewer)grid.Template.FindName("DG_ScrollViewer", grid);
                scrollViewer.ScrollChanged += scrollChanged;
                this.scrollViewers.Add(scrollViewer);
            }
        }

        private void scrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer source = (ScrollViewer)sender;
            foreach (ScrollViewer scrollViewer in this.scrollViewers)
            {
                if (scrollViewer == source)
                {
                    continue;
                }
                // The direction is tested as bit flags, so a value carrying both bits copies both
                // offsets. Moving another viewer raises its own ScrollChanged and runs this
                // handler again with that viewer as source, but it copies back the same offsets.
                if ((this.direction & SynchronizeDirection.Horizontal) != 0)
                {
                    scrollViewer.ScrollToHorizontalOffset(source.HorizontalOffset);
                }
                if ((this.direction & SynchronizeDirection.Vertical) != 0)
                {
                    scrollViewer.ScrollToVerticalOffset(source.VerticalOffset);
                }
            }
        }
    }
}
