// A stand-in for the report and panel infrastructure of the Synetors WPF suite that 102's report view
// panels use and no folder holds: the report engine's paginator contract and page positions, the
// report settings, and the recycling items panel the report panels derive from. Compiled into the
// Synetors.Windows.DataPresenter assembly (102); written from what 102's report panels call, only as
// much as their lines need to compile and run (the report engine itself is not part of the program).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Windows.Reporting
{
    /// <summary>
    /// A visual that the report engine pages through.
    /// </summary>
    internal interface IEmbeddedVisualPaginator
    {
        void BeginPagination(ReportSection section);
        object CurrentPageDataContext { get; }
        PagePosition CurrentPagePosition { get; }
        int LogicalPageNumber { get; }
        int LogicalPagePartNumber { get; }
        int EstimatedPageCount { get; }
        void EndPagination();
        bool MoveToNextPage();
        bool MoveToPosition(PagePosition pagePosition);
    }

    /// <summary>
    /// Makes the paginator of a visual for a report.
    /// </summary>
    internal interface IEmbeddedVisualPaginatorFactory
    {
    }

    /// <summary>
    /// Where a paginator stands: on a page, or at the first or last page.
    /// </summary>
    public class PagePosition
    {
        public static readonly PagePosition FirstPage = new PagePosition();
        public static readonly PagePosition LastPage = new PagePosition();
        public static readonly PagePosition InvalidPage = new PagePosition();

        public virtual object Clone() => this.MemberwiseClone();
    }

    public enum HorizontalPaginationMode { Mosaic, Scale }

    public enum PagePrintOrder { Horizontal, Vertical }

    /// <summary>
    /// How a report pages its content.
    /// </summary>
    public class ReportSettings
    {
        public HorizontalPaginationMode HorizontalPaginationMode { get; set; }
        public PagePrintOrder PagePrintOrder { get; set; }
        public Synetors.Windows.DataPresenter.RepeatType RepeatType { get; set; }
    }

    public class Report
    {
        public ReportSettings ReportSettings { get; } = new ReportSettings();
    }

    /// <summary>
    /// A part of a report.
    /// </summary>
    public abstract class ReportSection
    {
        public Report Report { get; internal set; }
    }

    /// <summary>
    /// A report section that prints a visual, such as a grid.
    /// </summary>
    public class EmbeddedVisualReportSection : ReportSection
    {
        public EmbeddedVisualReportSection(Report report)
        {
            Report = report;
        }
    }
}

namespace Synetors.Windows.Selection
{
    public enum ScrollDirection { Increment, Decrement }
}

namespace Synetors.Windows.Virtualization
{
    /// <summary>
    /// A panel that generates the containers of its items control's items and keeps them for reuse.
    /// </summary>
    public abstract class RecyclingItemsPanel : VirtualizingPanel
    {
        private Synetors.Windows.Selection.ScrollDirection _scrollDirection;

        protected virtual int TotalVisibleGeneratedItems => InternalChildren.Count;

        protected virtual bool GetCanCleanupItem(int itemIndex) => true;

        /// <summary>
        /// The generated containers.
        /// </summary>
        internal IList ChildElements => InternalChildren;

        internal IItemContainerGenerator ActiveItemContainerGenerator => ItemContainerGenerator;

        internal void BeginGeneration(Synetors.Windows.Selection.ScrollDirection scrollDirection) => _scrollDirection = scrollDirection;

        /// <summary>
        /// Drops the containers past the ones generated this time.
        /// </summary>
        internal void EndGeneration()
        {
            int visible = Math.Max(0, TotalVisibleGeneratedItems + 1);
            for (int i = InternalChildren.Count - 1; i >= visible; i--)
            {
                if (GetCanCleanupItem(i))
                    RemoveInternalChildRange(i, 1);
            }
        }
    }
}

namespace Synetors.Windows.Resizing
{
    internal interface IAutoResizeHost
    {
    }
}
