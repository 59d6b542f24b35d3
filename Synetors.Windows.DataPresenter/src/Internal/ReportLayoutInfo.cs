/*
 * Splits the cells of a field layout into printed report pages along the view's logical
 * orientation, then answers position and size queries for fields and field group labels on those
 * pages. The constructor measures slots through the grid-bag layout manager and reserves the fixed
 * near and far fields on every page, scaling all slot extents down when they leave no room. It
 * then assigns each non-fixed field to a page, inserts group entries and sets every field's offset
 * page by page. GetOffset, GetExtent and AdjustScrollableRect turn a field or scroll position into
 * coordinates along the concatenated pages, where each page occupies its OverallPanelExent. For
 * header records OnMeasureOverride must run before OnArrangeOverride: it records the real group
 * label presenters and builds per-page label copies when a group spans pages, which
 * OnArrangeOverride then positions while hiding the originals; OnDataContextChanged clears that
 * label state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Synetors.Controls.Layouts.Primitives;

namespace Synetors.Windows.DataPresenter.Internal
{
	/// <summary>
	/// All page data is computed once in the constructor; only the group label state is filled
	/// later, by the measure and arrange calls.
	/// </summary>
	class ReportLayoutInfo
	{
		/// <summary>
		/// Pages in fill order; a page's start along the report is the sum of the OverallPanelExent
		/// values of the pages before it (see PageInfo.GetPageOffsets).
		/// </summary>
		private List<PageInfo>					_pages;

		/// <summary>
		/// Fields whose scaled extent exceeds a page's space and that share their starting slot
		/// with a normal field; instead of belonging to one page, each gets a copy on every page it
		/// overlaps.
		/// </summary>
		private Dictionary<Field, PageFieldInfo> _fieldsTooLargeToFit;
		/// <summary>
		/// Every field item placed on a page, filled by PageInfo.InitializeFieldOffsets;
		/// Dictionary.Add throws if the same item is placed on two pages.
		/// </summary>
		private Dictionary<FieldItem, PageFieldInfo> _allFields;

		/// <summary>
		/// The real group label presenters passed to OnMeasureOverride; the per-page copies are
		/// made for the groups of these presenters.
		/// </summary>
		private IList<FieldGroupLabelPresenter>	_fieldGroupElementsForPrinting_Actual;
		/// <summary>
		/// One holder per page for each group that spans pages, carrying an absolute offset along
		/// the report; stays null until a spanning group is found.
		/// </summary>
		private List<FieldGroupLabelPresenterPageHolder> _fieldGroupElementsForPrinting_Copies;

		/// <summary>
		/// Per group, the label presenter created for each page index, so repeated measure passes
		/// reuse the same elements.
		/// </summary>
		private Dictionary<FieldGroup, List<Tuple<int, FieldGroupLabelPresenter>>> _extraFieldGroupElementCache;
		/// <summary>
		/// Null means not yet computed; false makes the group label methods return at once until
		/// OnDataContextChanged resets it.
		/// </summary>
		private Nullable<bool>					_hasFieldGroupSpanningMultiplePages;

		/// <summary>
		/// Full OverallPanelExent of every page but the last, plus the ExtentUsed of the last page.
		/// </summary>
		private double							_overallExtent;
		private double							_offsetWithinPanel;
		private double							_panelExtent;
		/// <summary>
		/// Near fixed extent after scaling; GetOffset subtracts this and _fixedFarExtent from
		/// OverallExtent for fixed fields found on no page.
		/// </summary>
		private double							_fixedNearExtent;
		private double							_fixedFarExtent;

		/// <summary>
		/// Per-slot extents in field layout orientation (row heights when IsHorizontal, column
		/// widths otherwise), scaled by _scaleFactor; used to size and place fixed fields.
		/// </summary>
		private double[]						_slotExtents;

		/// <summary>
		/// Multiplies every preferred extent read from the layout manager; stays 1 unless the fixed
		/// fields plus an average free slot do not fit.
		/// </summary>
		private double							_scaleFactor = 1;

		/// <summary>
		/// panelExtent is a full page along the view orientation; offsetWithinPanel shortens the
		/// first page and is kept as a reserved near margin on each later page, so both give the
		/// same scrollable space.
		/// </summary>
		internal ReportLayoutInfo(double offsetWithinPanel, double panelExtent, FieldLayout fieldLayout)
		{
			_offsetWithinPanel = offsetWithinPanel;
			_panelExtent = panelExtent;

			_allFields = new Dictionary<FieldItem, PageFieldInfo>();

			bool hasFieldGroups = false;
			TemplateDataRecordCache templateCache = fieldLayout.TemplateDataRecordCache;

			DataPresenterReportControl dataPresenter = fieldLayout.DataPresenter as DataPresenterReportControl;
			// When the presenter is not a report control or its view is not a ReportViewBase,
			// construction stops here with _pages, _fieldsTooLargeToFit and Orientation left
			// unset.
			if (null == dataPresenter)
				return;

			ReportViewBase view = dataPresenter.CurrentViewInternal as ReportViewBase;
			if (null == view)
				return;

			_fieldsTooLargeToFit = new Dictionary<Field, PageFieldInfo>();

			CellPageSpanStrategy strategy = view.CellPageSpanStrategy;
			Orientation = view.LogicalOrientation;
			bool isVertical = Orientation == Orientation.Vertical;

			FieldGridBagLayoutManager lm = fieldLayout.CellLayoutManager;
			// Both calls come before any slot extent or preferred extent is read from lm below.
			lm.VerifyLayout();
			lm.CalculatePreferredSize();

			List<Control> cellElementsInReportOrder = templateCache.CellElementsInReportOrder;

			double firstSlot_FilledByFirstPageExclusively = 0;
			double lastSlot_FilledByFirstPageExclusively = 0;
			bool isHorizontal = fieldLayout.IsHorizontal;

			double[] slotExtents = isHorizontal ? lm.RowHeights : lm.ColumnWidths;
			// Array.Clone gives a new array, so scaling _slotExtents below leaves lm's RowHeights
			// or ColumnWidths unchanged.
			_slotExtents = (double[])slotExtents.Clone();

			int firstSlot_FilledByAnySubsequentPages = 0;
			// Used as a breakable block that runs at most once; it exits at once when fixed fields
			// are not enabled.
			for (;;)
			{
				if (!fieldLayout.IsFixedFieldsEnabled)
					break;

				// Determine the sizes of the fixed leading and trailing fields
				int fixedLastSlot = -1;
				// Starts past the last slot so that, with no far-fixed field, the far block is
				// empty; fixedLastSlot starts at -1 for the same reason on the near side.
				int lastFixed = slotExtents.Length;

				// Local Function.. 
				Func<IGridBagConstraint, int> getStartingRowOrColumn = (IGridBagConstraint g) => { return isHorizontal ? g.Row : g.Column; };
				// End slot is inclusive: a field at column 2 with ColumnSpan 3 ends at column 4.
				Func<IGridBagConstraint, int> getEndingRowOrColumn = (IGridBagConstraint g) => { return isHorizontal ? g.Row + g.RowSpan - 1 : g.Column + g.ColumnSpan - 1; };

				foreach (ILayoutItem layoutItem in lm.LayoutItems)
				{
					FieldLayoutItemBase fieldLayoutItem = layoutItem as FieldLayoutItemBase;
					if (fieldLayoutItem == null)
						continue;

					FieldItem fld = fieldLayoutItem.Field;
					if (!fld.IsInLayout)
						continue;

					if (fld.IsInFixedArea)
					{
						if (!fld.IsInLayout)
							continue;

						// Both layout items lm returns for the field are checked, and either may
						// be null.
						FieldLayoutItemBase bottomItem = lm.GetLayoutItem(fld, true);
						FieldLayoutItemBase topItem = lm.GetLayoutItem(fld, false);

						IGridBagConstraint bottomItemConstraint = bottomItem == null ? null : lm.LayoutItems.GetConstraint(bottomItem) as IGridBagConstraint;
						IGridBagConstraint topItemConstraint = topItem == null ? null : lm.LayoutItems.GetConstraint(topItem) as IGridBagConstraint;
						
						// Near-fixed fields push fixedLastSlot to their largest end slot; all
						// others lower lastFixed to their smallest start slot, so the fixed blocks
						// are slots 0..fixedLastSlot and lastFixed..end.
						if (fld.FixedLocationResolved == FixedFieldLocation.FixedToNearEdge)
						{
							if ((null != bottomItemConstraint) && (getEndingRowOrColumn(bottomItemConstraint) > fixedLastSlot))
								fixedLastSlot = getEndingRowOrColumn(bottomItemConstraint);

							if ((null != topItemConstraint) && (getEndingRowOrColumn(topItemConstraint) > fixedLastSlot))
								fixedLastSlot = getEndingRowOrColumn(topItemConstraint);
						}
						else
						{
							if ((null != bottomItemConstraint) && (getStartingRowOrColumn(bottomItemConstraint) < lastFixed))
								lastFixed = getStartingRowOrColumn(bottomItemConstraint);

							if ((null != topItemConstraint) && (getStartingRowOrColumn(topItemConstraint) < lastFixed))
								lastFixed = getStartingRowOrColumn(topItemConstraint);
						}
					}
				}

				// Accumulate the sizes
				for (int i = 0; i <= fixedLastSlot; i++)
				{
					firstSlot_FilledByFirstPageExclusively += _slotExtents[i];
				}

				for (int i = lastFixed; i < _slotExtents.Length; i++)
				{
					lastSlot_FilledByFirstPageExclusively += _slotExtents[i];
				}

				// Now, check if there is enough space remaining to fit anything on the first page.
				firstSlot_FilledByAnySubsequentPages = fixedLastSlot + 1;
				// Slots strictly between the near and far fixed blocks; these are the ones that
				// scroll across pages.
				IEnumerable<double> remainingFreeSpaceSlotWidths = _slotExtents.Skip(firstSlot_FilledByAnySubsequentPages).Take(lastFixed - firstSlot_FilledByAnySubsequentPages);
				double remainingFreeSpaceAverageSlotSize = remainingFreeSpaceSlotWidths.Any() ? remainingFreeSpaceSlotWidths.Sum() / remainingFreeSpaceSlotWidths.Count() : 0;

				// Example: available 800, near 300, far 300, average free slot 400 gives 1000 >
				// 800, so every slot is scaled by 0.8, leaving near 240, far 240 and an average
				// slot of 320.
				if (firstSlot_FilledByFirstPageExclusively + lastSlot_FilledByFirstPageExclusively + remainingFreeSpaceAverageSlotSize > panelExtent - offsetWithinPanel)
				{
					// There are so many fixed fields that we can't print the non fixed
					// fields on the first page, so we scale everything down to fix it.
					// However, we ensure that there is enough space for the average remaining
					// slot to be filled.
					double totalSpace                = panelExtent - offsetWithinPanel;
					double totalFieldSize            = firstSlot_FilledByFirstPageExclusively + lastSlot_FilledByFirstPageExclusively + remainingFreeSpaceAverageSlotSize;
					// With no space left the factor is 0, which collapses every slot extent to
					// zero.
					double scaleFactor               = (totalSpace <= 0) ? 0 : totalSpace / totalFieldSize;

					for (int i = 0; i < _slotExtents.Length; i++)
					{
						_slotExtents[i] *= scaleFactor;
					}

					lastSlot_FilledByFirstPageExclusively *= scaleFactor;
					firstSlot_FilledByFirstPageExclusively *= scaleFactor;
					_scaleFactor = scaleFactor;
				}
				break;

			}

			// Scaled fixed extents; each page reserves them regardless of which fields it holds.
			_fixedNearExtent = firstSlot_FilledByFirstPageExclusively;
			_fixedFarExtent = lastSlot_FilledByFirstPageExclusively;

			// Scrollable space of the first page is space minus the fixed extents, which equals
			// standardPageSize whenever that is positive.
			double space = Math.Max(panelExtent - offsetWithinPanel, 0);
			// Every page reserves the fixed areas and offsetWithinPanel out of the full panel
			// extent. A field larger than this can never fit on any page.
			double standardPageSize = Math.Max(0, panelExtent - (offsetWithinPanel + firstSlot_FilledByFirstPageExclusively + lastSlot_FilledByFirstPageExclusively));

			List<PageFieldInfo> pfiToPostProcess = new List<PageFieldInfo>();
			this._pages = new List<PageInfo>();
			// The first page gets the shortened extent and no reserved near offset; later pages
			// get the full extent and reserve offsetWithinPanel instead.
			this._pages.Add(new PageInfo(space, firstSlot_FilledByFirstPageExclusively, lastSlot_FilledByFirstPageExclusively, 0));			
			foreach (Control visual in cellElementsInReportOrder)
			{
				FieldItem fld = GridUtilities.GetFieldFromControl(visual);

				Field fldActual = fld as Field;
				FieldGroup group = (fldActual == null) ? fld as FieldGroup : null;
				// Recorded before the IsInLayout check, so a group outside the layout still sets
				// hasFieldGroups.
				hasFieldGroups |= (group != null); 

				if (fld == null || !fld.IsInLayout)
					continue;

				if (fld.IsInFixedArea)
					continue;

				Field.FieldGridPosition gp = fld.GridPosition;

				// Need the slots in original view orientation (not field layout orientation)
				// so that we can get correct preferred extents from GetPreferredExtent method
				int beginSlot, slotSpan, endSlot;
				gp.GetSlots(Orientation, out beginSlot, out slotSpan, out endSlot);
				
				// Preferred extent of the field's slots in view orientation, scaled so it matches
				// the scaled fixed extents.
				double extent = lm.GetPreferredExtent(beginSlot, slotSpan, isVertical) * _scaleFactor;
				PageFieldInfo page = new PageFieldInfo(extent, beginSlot, endSlot, fld);

				if (fldActual != null)
				{
					// Only Field instances are checked; groups are never treated as too large.
					if (extent > standardPageSize || (extent > space && beginSlot == firstSlot_FilledByAnySubsequentPages))
					{
						this._fieldsTooLargeToFit.Add(fldActual, page);
					}
				}

				if (!page.IsGroup)
				{
					// Groups are not split onto pages directly; their page infos are added
					// per page once the fields have been distributed.
					pfiToPostProcess.Add(page);
				}
			}

			// Only fields that share their starting slot with another field stay in _fieldsTooLargeToFit.
			// The others are laid out like normal fields.
			if (this._fieldsTooLargeToFit.Count > 0)
			{
				// If there are no normal fields, then simply add all the large fields to the final list, because
				// otherwise there is no data printed, just headers, which is destinctly un-useful.
				if (pfiToPostProcess.Count == 0)
				{
					// With nothing else to print, every large field is placed on pages normally
					// and the map is emptied, so no page copies are made.
					foreach (var valuePair in this._fieldsTooLargeToFit.Values)
					{
						pfiToPostProcess.Add(valuePair);
					}
					this._fieldsTooLargeToFit.Clear();
				}
				else
				{
					// Iterates a copy because entries are removed from the map and from
					// pfiToPostProcess inside the loop.
					List<PageFieldInfo> largeFieldInfoGroups = new List<PageFieldInfo>(this._fieldsTooLargeToFit.Values);
					
					// Iterate over the large fields and look for another field that starts in the same slot.
					foreach (PageFieldInfo largeFieldInfoGroup in largeFieldInfoGroups)
					{
						bool containsField = false;
						// The large field is itself in pfiToPostProcess, hence the reference check
						// that skips it.
						for (int i = 0, fieldCount = pfiToPostProcess.Count; i < fieldCount; i++)
						{
							PageFieldInfo pfi = pfiToPostProcess[i];
							if (pfi != largeFieldInfoGroup)
							{
								// List is sorted by begin slot, so once found one that is bigger than the large field, break.
								if (pfi.BeginSlot > largeFieldInfoGroup.BeginSlot)
									break;

								// Found the same value.
								if (pfi.BeginSlot == largeFieldInfoGroup.BeginSlot)
								{
									containsField = true;
									break;
								}
							}
						}

						// No other field starts in this slot, so treat it as a normal field.
						if (!containsField)
						{
							// Laid out on a single page like any other field; it later gets its
							// extent clamped by InitializeFieldOffsets.
							this._fieldsTooLargeToFit.Remove(largeFieldInfoGroup.FieldItem as Field);
						}
						else
						{
							// Kept only in the map, so each page overlapping its slots adds its
							// own copy in InitializeFieldOffsets.
							pfiToPostProcess.Remove(largeFieldInfoGroup);
						}
					}

				}
			}

			// Split the fields up into their respective pages.
			int currentPage = 0;
			// Index in pfiToPostProcess of the first field still eligible to move to a new page;
			// fields before it are never moved.
			int remainIndex = 0;
			// Fields are taken in list order; a field fits if it lies inside the current page's
			// slot range, or if its offset from the page's first slot plus its extent fits the
			// scrollable extent; otherwise a new page starts.
			for (int i = 0, fieldCount = pfiToPostProcess.Count; i < fieldCount; i++)
			{
				PageFieldInfo pfi = pfiToPostProcess[i];
				PageInfo pageInfo = this._pages[currentPage];

				if (pageInfo.FieldCount < 1)
				{
					// An empty page always takes the field, even one larger than the page.
					pageInfo.AddFieldInfo(pfi);
					remainIndex = i;
				}
				else if (pfi.BeginSlot >= pageInfo.FirstSlot && pfi.EndSlot <= pageInfo.LastSlot)
				{
					// A field entirely inside slots the page already covers is added without any
					// extent check.
					pageInfo.AddFieldInfo(pfi);
				}
				else
				{
					// Example: page starts at slot 0, field starts at slot 3 with extent 200;
					// slots 0..2 prefer 450 and the page scrolls 600, so 650 > 600 opens a new
					// page.
					double nextOffset = 0;
					if (pfi.BeginSlot > pageInfo.FirstSlot)
						nextOffset = lm.GetPreferredExtent(pageInfo.FirstSlot, pfi.BeginSlot - pageInfo.FirstSlot, isVertical) * _scaleFactor;

					if (nextOffset + pfi.Extent > pageInfo.ScrollableExtent)
					{
						PageInfo nextPageInfo;
						if (currentPage < this._pages.Count)
						{
							// New page with the full panel extent and offsetWithinPanel reserved
							// at the near edge.
							nextPageInfo = new PageInfo(panelExtent, firstSlot_FilledByFirstPageExclusively, lastSlot_FilledByFirstPageExclusively, offsetWithinPanel);
							this._pages.Add(nextPageInfo);
						}
						else
						{
							nextPageInfo = this._pages[currentPage + 1];
						}

						// Move the fields that start at or after the slot of this field to the next page.
						bool hasMovedFields = false;
						// Fields already on this page that start at or after this field's slot
						// move with it, so fields sharing a starting slot stay on one page; e.g. a
						// page at slots 0..2 with B at slot 2 moves B when C at slot 2 spanning to
						// slot 4 does not fit.
						for (int copyIndex = remainIndex; copyIndex < i; copyIndex++)
						{
							PageFieldInfo remainingPageInfo = pfiToPostProcess[copyIndex];
							if (remainingPageInfo.BeginSlot >= pfi.BeginSlot)
							{
								pageInfo.RemoveFieldInfo(remainingPageInfo);
								nextPageInfo.AddFieldInfo(remainingPageInfo);
								hasMovedFields = true;
							}
						}

						nextPageInfo.AddFieldInfo(pfi);
						// Fields already placed up to this one are excluded from any later move.
						remainIndex = i + 1;
						// Moving fields can shrink the old page's slot range, so it is recomputed
						// from the fields it keeps.
						if (hasMovedFields)
							pageInfo.RefreshFirstAndLastSlots();

						// Later fields continue on the new page; earlier pages are not revisited.
						currentPage++;
					}
					else
					{
						pageInfo.AddFieldInfo(pfi);
					}
				}
			}

			// AddPageInfo for FieldGroups..
			AddPageInfosForFieldGroups(Orientation, lm);

			this._overallExtent = 0;

			for (int pageIndex = 0, pageCount = this._pages.Count; pageIndex < pageCount; pageIndex++)
			{
				bool isLastPage = (pageIndex == pageCount - 1);

				// nearOffset is the near fixed extent, so field offsets include the fixed area;
				// filling to the page end applies only with NextPageFillWithPreviousCell and never
				// on the last page.
				this._pages[pageIndex].InitializeFieldOffsets(lm, isVertical, this._fieldsTooLargeToFit.Values, this._allFields,
					strategy == CellPageSpanStrategy.NextPageFillWithPreviousCell && !isLastPage, hasFieldGroups,
					firstSlot_FilledByFirstPageExclusively, _scaleFactor);

				if (isLastPage)
				{
					// Only the last page contributes the part it actually uses.
					this._overallExtent += this._pages[pageIndex].ExtentUsed;
				}
				else
				{
					// We haven't filled the last page, so don't use the full used extent.
					this._overallExtent += this._pages[pageIndex].OverallPanelExent;
				}
			}
		}

		internal double OffsetWithinPanel
		{
			get { return this._offsetWithinPanel; }
		}

		internal double OverallExtent
		{
			get { return this._overallExtent; }
		}

		internal int PageCount
		{
			get { return this._pages.Count; }
		}

		/// <summary>
		/// Set from the view in the constructor; keeps its default value, Horizontal, when
		/// construction returns early.
		/// </summary>
		internal Orientation Orientation { get; private set; }

		/// <summary>
		/// Null until CreateGroupElementsForPrinting finds a group spanning pages.
		/// </summary>
		internal IList<FieldGroupLabelPresenterPageHolder> FieldGroupLabelPresenterElements
		{
			get { return this._fieldGroupElementsForPrinting_Copies; }
		}

		/// <summary>
		/// Inserts a PageFieldInfo for each group starting on a page just before the first of that
		/// page's fields it contains, outermost group first, so the page list reads group, nested
		/// group, field.
		/// </summary>
		private void AddPageInfosForFieldGroups(Orientation viewOrientation, FieldGridBagLayoutManager lm)
		{
			foreach (PageInfo info in _pages)
			{
				// Only groups whose begin slot lies in this page's slot range; the set is emptied
				// as groups are placed.
				var fieldGroups = info.GetFieldGroups(viewOrientation);

				if (fieldGroups == null || fieldGroups.Count == 0)
					continue;

				var allChildFieldInfos = info.FieldInfos;

				var childFieldInfos = new List<PageFieldInfo>(allChildFieldInfos.Count + fieldGroups.Count);

				foreach (PageFieldInfo childFieldInfo in allChildFieldInfos)
				{
					Field childField = childFieldInfo.FieldItem as Field;
					if (childField == null) continue; // shouldn't happen

					List<FieldGroup> groupsContainingChildField = null;
					// The walk stops at the first ancestor not in the set, either because it was
					// already placed before an earlier field or because it does not start on this
					// page.
					for (FieldGroup fieldGroup = childField.ParentFieldGroup; fieldGroup != null; fieldGroup = fieldGroup.ParentFieldGroup)
					{
						if (!fieldGroups.Contains(fieldGroup))
							break;

						if (groupsContainingChildField == null)
							groupsContainingChildField = new List<FieldGroup>();

						// Inserting at index 0 while walking upward puts the outermost group
						// first.
						groupsContainingChildField.Insert(0, fieldGroup);

						// Removing the group ensures it is inserted only once per page.
						fieldGroups.Remove(fieldGroup);
					}

					if (groupsContainingChildField != null)
					{
						foreach (FieldGroup fieldGroup in groupsContainingChildField)
						{
							int beginSlot, slotSpan, endSlot;
							fieldGroup.GridPosition.GetSlots(viewOrientation, out beginSlot, out slotSpan, out endSlot);

							var firstDescendantField = info.GetFirstDescendantField(fieldGroup);
							double offset = firstDescendantField != null
								? firstDescendantField.Offset
								: 0;

							// Group extent covers all its slots, scaled like the field extents.
							double extent = lm.GetPreferredExtent(beginSlot, slotSpan, viewOrientation == Orientation.Vertical) * this._scaleFactor;
							PageFieldInfo fieldGroupInfo = new PageFieldInfo(extent, beginSlot, endSlot, fieldGroup);

							childFieldInfos.Add(fieldGroupInfo);
						}
					}

					childFieldInfos.Add(childFieldInfo);
				}

				// Replaces the page's list; the new list keeps every field plus the inserted
				// groups.
				info.SetFieldInfos(childFieldInfos);
			}
		}

		/// <summary>
		/// Runs only for headers and only until a pass finds that no group spans pages. Builds, per
		/// group, one (page, offset within page, extent) entry per page holding its descendant
		/// fields, and when any group has more than one entry creates a label copy per page.
		/// </summary>
		internal void CreateGroupElementsForPrinting(IList<FieldGroup> groups, bool isHeader, Action<FieldGroupLabelPresenter> addAction)
		{
			if (isHeader == false)
				return;

			if (this._hasFieldGroupSpanningMultiplePages.HasValue == true && this._hasFieldGroupSpanningMultiplePages.Value == false)
				return; // we've already done this - nothing to do

			// Start of each page along the report; offsets below are made page-relative by
			// subtracting these.
			double[] pageOffsets = PageInfo.GetPageOffsets(this._pages);
			bool isVertical = Orientation == Orientation.Vertical;

			Dictionary<FieldGroup, List<Tuple<int, double, double>>> table = new Dictionary<FieldGroup, List<Tuple<int, double, double>>>(groups.Count);
			foreach (var group in groups)
			{
				int pageCount;
				// Descendant fields of the group paired with their page index, in page order.
				var infos = GetChildFieldItemInfos(group, Orientation, out pageCount);

				List<Tuple<int, double, double>> info = null;
				
				int? currentPageIndex = null;
				double offset = 0, extent = 0;

				// Appends one finished page entry to the group's list, creating the list on first
				// use.
				Action<int, double, double> addTuple = (pageIndex, off, ext) =>
				{
					info = null;

					if (table.TryGetValue(group, out info) == false)
					{
						info = new List<Tuple<int, double, double>>();
						table.Add(group, info);
					}

					info.Add(new Tuple<int, double, double>(pageIndex, off, ext));
				};

				bool anyAdded = false;

				foreach (var tuple in infos)
				{
					// more than one page - save where we left off and start another tuple
					if (currentPageIndex.HasValue == true && currentPageIndex.Value != tuple.Item1)
					{
						// Page changed: the finished page entry is stored and accumulation
						// restarts for the new page.
						addTuple(currentPageIndex.Value, offset, extent);
						currentPageIndex = null;
						offset = extent = 0;
						anyAdded = false;
					}

					if (currentPageIndex.HasValue == false)
					{
						currentPageIndex = tuple.Item1;
						// GetOffset returns an absolute position, so subtracting the page start
						// gives the offset within the page, taken from the first descendant found
						// on that page.
						offset = GetOffset(tuple.Item2.FieldItem, pageOffsets[tuple.Item1]) - pageOffsets[tuple.Item1];
						extent = GetExtent(tuple.Item2.FieldItem, pageOffsets[tuple.Item1]);
						anyAdded = true;
					}
					else if (tuple.Item1 == currentPageIndex.Value)
					{
						// Further descendants on the same page add their extents to the label
						// extent.
						extent += GetExtent(tuple.Item2.FieldItem, pageOffsets[tuple.Item1]);
						anyAdded = true;
					}
				}

				// Stores the entry still being accumulated after the last descendant.
				if (anyAdded == true)
					addTuple(currentPageIndex.Value, offset, extent);

			}

			bool hasFieldSpanningMultiple = false;
			foreach (var item in table.Values)
			{
				// A spanning group is one with entries on more than one page.
				hasFieldSpanningMultiple = hasFieldSpanningMultiple || item.Count > 1;
			}

			this._hasFieldGroupSpanningMultiplePages = hasFieldSpanningMultiple;

			// If there are no field groups that span multiple pages, then it is free sailing from
			// here. Since the default group has already been added, we're done with this method.
			if (this._hasFieldGroupSpanningMultiplePages.HasValue == true &&
				this._hasFieldGroupSpanningMultiplePages.Value == false)
				return;

			// Relies on _fieldGroupElementsForPrinting_Actual set by OnMeasureOverride before this
			// call.
			foreach (var presenter in this._fieldGroupElementsForPrinting_Actual)
			{
				var group = presenter.FieldGroup;

				List<Tuple<int, double, double>> groupInfo = null;
				if (table.TryGetValue(group, out groupInfo) == true)
				{
					foreach (var tuple in groupInfo)
					{
						int pageIndex = tuple.Item1;
						// Back to an absolute position: page start plus the offset within the
						// page.
						double offset = pageOffsets[pageIndex] + tuple.Item2;

						double extent = tuple.Item3;
						// One label presenter per group and page, reused from the cache on later
						// passes.
						FieldGroupLabelPresenter labelPresenter = CreateFieldGroupLabelPresenter(pageIndex, group, addAction);

						FieldGroupLabelPresenterPageHolder holder = new FieldGroupLabelPresenterPageHolder(labelPresenter, pageIndex, offset, extent);

						if (this._fieldGroupElementsForPrinting_Copies == null)
							this._fieldGroupElementsForPrinting_Copies = new List<FieldGroupLabelPresenterPageHolder>();

						this._fieldGroupElementsForPrinting_Copies.Add(holder);
					}
				}
			}
		}


		/// <summary>
		/// Returns the cached presenter for the group and page, re-adding it through addAction when
		/// it has no parent; otherwise creates one, adds it through addAction and caches it.
		/// </summary>
		private FieldGroupLabelPresenter CreateFieldGroupLabelPresenter(int pageIndex, FieldGroup group, Action<FieldGroupLabelPresenter> addAction)
		{
			List<Tuple<int, FieldGroupLabelPresenter>> existingPresenters = null;

			if (this._extraFieldGroupElementCache == null)
				this._extraFieldGroupElementCache = new Dictionary<FieldGroup, List<Tuple<int, FieldGroupLabelPresenter>>>();
			
			if (this._extraFieldGroupElementCache.TryGetValue(group, out existingPresenters) == false)
			{
				existingPresenters = new List<Tuple<int, FieldGroupLabelPresenter>>();
				this._extraFieldGroupElementCache.Add(group, existingPresenters);
			}

			FieldGroupLabelPresenter presenter = null;
			foreach (var item in existingPresenters)
			{
				if (item.Item1 == pageIndex)
				{
					presenter = item.Item2;

					FrameworkElement element = presenter as FrameworkElement;
					// A cached presenter that was detached from its parent is attached again
					// before reuse.
					if (element != null && element.Parent == null && addAction != null)
						addAction(presenter);

					return presenter;
				}
			}
			
			if (presenter == null)
			{
				presenter = new FieldGroupLabelPresenter(group);
				// Unlike the reuse path, addAction is called here without a null check.
				addAction(presenter);
			}

			existingPresenters.Add(new Tuple<int, FieldGroupLabelPresenter>(pageIndex, presenter));

			return presenter;
			
		}	

		/// <summary>
		/// Collects every descendant field of the group on pages overlapping the group's slot
		/// range; pageCount receives how many pages hold at least one such field.
		/// </summary>
		private List<Tuple<int, PageFieldInfo>> GetChildFieldItemInfos(FieldGroup group, Orientation orientation, out int pageCount)
		{
			pageCount = 0;

			int firstSlot, slotSpan, lastSlot;
			group.GridPosition.GetSlots(orientation, out firstSlot, out slotSpan, out lastSlot);

			List<Tuple<int, PageFieldInfo>> infos = new List<Tuple<int, PageFieldInfo>>();
			
			for (int pageIndex = 0, pageCount2 = this._pages.Count; pageIndex < pageCount2; pageIndex++)
			{
				PageInfo info = this._pages[pageIndex];
				// Pages ending before the group starts are skipped; the first page starting after
				// the group ends stops the search, so later pages are not examined.
				if (info.LastSlot < firstSlot)
					continue;

				if (info.FirstSlot > lastSlot)
					break;

				// The fact that we are on this page means that the field group we are interested in
				// is visible on this page. The next step is to determine whether or not one of the
				// descendants of the field group is also on this page and retrieve its offset.
				bool descendantFound = false;
				foreach (PageFieldInfo pfi in info.FieldInfos)
				{
					Field childFld = pfi.FieldItem as Field;
					if (childFld == null)
						continue;

					if (group.IsAncestorOf(childFld))
					{
						descendantFound = true;
						infos.Add(new Tuple<int, PageFieldInfo>(pageIndex, pfi));
					}
				}

				// Pages that overlap the group's slots but hold none of its fields are not
				// counted.
				if (descendantFound == true)
					pageCount++;
			}

			return infos;
		}

		/// <summary>
		/// Header-only entry point for measure; stores the real presenters before building copies,
		/// which CreateGroupElementsForPrinting needs.
		/// </summary>
		internal void OnMeasureOverride(FieldGridBagLayoutManager lm, IList<FieldGroupLabelPresenter> elements, IList<FieldGroup> groups, Action<FieldGroupLabelPresenter> addAction, bool isHeader)
		{
			if (isHeader == false)
				return;

			if (this._hasFieldGroupSpanningMultiplePages.HasValue == true && this._hasFieldGroupSpanningMultiplePages.Value == false)
				return;

			// Replaced on every measure pass, so arrange uses the presenters from the latest
			// measure.
			this._fieldGroupElementsForPrinting_Actual = elements;
			CreateGroupElementsForPrinting(groups, isHeader, addAction);
		}

		/// <summary>
		/// Header-only entry point for arrange: each non-fixed group label is arranged once per
		/// page holder using the rect of its template cell, then the original is hidden.
		/// </summary>
		internal void OnArrangeOverride
		(
			VirtualizingDataRecordCellPanel cellPanel,
			Rect[] rects,
			Action<FrameworkElement, Rect, Size> addAction,
			bool isHeader
		)
		{
			if (isHeader == false)
				return;

			if (this._hasFieldGroupSpanningMultiplePages.HasValue == true && this._hasFieldGroupSpanningMultiplePages.Value == false)
				return;

			if (this._fieldGroupElementsForPrinting_Copies == null || this._fieldGroupElementsForPrinting_Copies.Count == 0)
				return;

			if (this._fieldGroupElementsForPrinting_Actual == null || this._fieldGroupElementsForPrinting_Actual.Count == 0)
				return;

			// Groups the holders by field group so each real presenter finds its page copies.
			var labelHolders = FieldGroupLabelPresenterPageHolder.ToDictionary(this._fieldGroupElementsForPrinting_Copies);

			// Now, go through each of the field group label presenters and arrange them on
			// each of the pages that their field group occupies.
			foreach (var presenter in this._fieldGroupElementsForPrinting_Actual)
			{
				// Groups whose template cell index has no rect are skipped.
				int rectIndex = presenter.FieldGroup.TemplateCellIndex;
				if (rectIndex < 0 || rectIndex >= rects.Length)
					continue;

				Rect rect = rects[rectIndex];

				if (presenter.FieldGroup.IsInFixedArea == true)
					continue;

				var holders = labelHolders[presenter.FieldGroup];

				foreach (var holder in holders)
				{
					// Only the axis along the view orientation is replaced; the other axis keeps
					// the template cell's position and size.
					switch (this.Orientation)
					{
						case Orientation.Horizontal:
							rect.Y = holder.Offset;
							rect.Height = holder.Extent;
							break;
						case Orientation.Vertical:
							rect.X = holder.Offset;
							rect.Width = holder.Extent;
							break;
					}

					// The first arrange caches the size, and later arranges reuse it even when the
					// rect has changed.
					Size size = holder.CachedSize == null ? rect.Size : holder.CachedSize.Value;
					addAction(holder.LabelPresenter, rect, size);

					if (holder.CachedSize == null)
					{
						holder.CachedSize = rect.Size;
					}
				}
			}

			// After all header labels have been printed, hide the rest(if not already hidden).
			foreach (var presenter in this._fieldGroupElementsForPrinting_Actual)
			{
				// Fixed-area labels stay visible; all others are hidden after their page copies
				// have been arranged.
				if (presenter.FieldGroup.IsInFixedArea == false)
				{
					presenter.ForcedVisibility = Visibility.Hidden;
					presenter.Visibility = Visibility.Hidden;
				}
			}
		}

		/// <summary>
		/// Clears every piece of group label state so the next measure pass recomputes spanning and
		/// builds new copies.
		/// </summary>
		internal void OnDataContextChanged()
		{
			this._fieldGroupElementsForPrinting_Actual = null;
			this._fieldGroupElementsForPrinting_Copies = null;
			this._extraFieldGroupElementCache = null;
			this._hasFieldGroupSpanningMultiplePages = null;
		}

		/// <summary>
		/// Total extent of a field across pages. Fixed fields sum their scaled slots; others add
		/// their slot extents on the page holding them and the full extent of each later page their
		/// slots overlap.
		/// </summary>
		internal double GetExtent(FieldItem fld, double scrollPos)
		{
			bool isInFixedArea = fld.IsInFixedArea;

			bool isHorizontal = fld.Owner != null ? fld.Owner.IsHorizontal : false;
			Field.FieldGridPosition gp = fld.GridPosition;

			// Slots are read in field layout orientation, matching _slotExtents.
			int beginSlot = isHorizontal ? gp.Row : gp.Column;
			int slotSpan = isHorizontal ? gp.RowSpan : gp.ColumnSpan;
			int endSlot = beginSlot + slotSpan - 1;

			double extent = 0;
			bool extentStarted = false;

			// Fixed fields are on no page, so their extent comes from the scaled global slot
			// extents.
			if (isInFixedArea == true)
			{
				for (int i = beginSlot; i <= endSlot; i++)
				{
					extent += this._slotExtents[i];
				}

				return extent;
			}

			// Pages are walked in order; extentStarted marks that the field has been met on an
			// earlier or the current page.
			for (int i = 0, pageCount = this._pages.Count; i < pageCount; i++)
			{
				PageInfo page = this._pages[i];
				if (page.LastSlot < beginSlot)
					continue;

				bool fldFoundInCurrentPage = page.GetPageFieldInfo(fld) != null;
				if (fldFoundInCurrentPage == true)
					extentStarted = true;

				if (page.FirstSlot <= endSlot)
				{
					if (fldFoundInCurrentPage == true)
					{
						double originalExtent = page.GetExtent(beginSlot, endSlot);

						// A single-slot field on a single-slot page is capped at the page extent,
						// since an extended last slot could exceed it.
						if (beginSlot == endSlot && page.FirstSlot == page.LastSlot)
							originalExtent = Math.Min(originalExtent, page.OverallPanelExent);

						extent += originalExtent;
					}
					else if (extentStarted == true)
					{
						// A later page covering the field's slots without holding it counts fully,
						// as the field continues across it.
						extent += page.OverallPanelExent;
					}
				}
			}

			return extent;
		}

		/// <summary>
		/// Finds the page containing scrollPos and sets the rect to that page's scrollable band.
		/// Example: pages of 800 and scrollPos 1000 skip page 0, leaving 200 inside page 1, so the
		/// rect starts at 800 plus page 1's near fixed and reserved extents.
		/// </summary>
		internal void AdjustScrollableRect(ref Rect rect, double scrollPos, bool isHorizontal)
		{
			double rectScrollOffset = scrollPos;

			Rect origRect = rect;
			for (int i = 0; i < this._pages.Count; i++)
			{
				PageInfo pinfo = this._pages[i];

				if (pinfo.OverallPanelExent > rectScrollOffset)
				{
					// scrollPos - rectScrollOffset is the start of the page being checked.
					double offset = scrollPos - rectScrollOffset + pinfo.NearFixedExtent + pinfo.ReservedNearOffset;
					double size = pinfo.ScrollableExtent;

					if (isHorizontal)
					{
						rect.Y = offset;
						rect.Height = size;
						break;

					}
					else
					{
						rect.X = offset;
						rect.Width = size;
						break;
					}
				}

				// If scrollPos lies beyond every page, the loop ends with the rect unchanged.
				rectScrollOffset -= pinfo.OverallPanelExent;
			}
		}

		/// <summary>
		/// Absolute position of a field along the report: the full extents of the pages before its
		/// page plus its offset within that page. Fixed fields are placed against the near or far
		/// edge of the page that scrollPos falls in.
		/// </summary>
		internal double GetOffset(FieldItem fld, double scrollPos)
		{
			bool isInFixedArea = fld.IsInFixedArea;

			bool isHorizontal = fld.Owner != null ? fld.Owner.IsHorizontal : false;
			Field.FieldGridPosition gp = fld.GridPosition;
			int firstSlot = isHorizontal ? gp.Row : gp.Column;
			int slotSpan = isHorizontal ? gp.RowSpan : gp.ColumnSpan;

			double totalExtent = scrollPos;
			double extent = 0;

			FieldGroup group = fld as FieldGroup;
			for (int i = 0, pageCount = this._pages.Count; i < pageCount; i++)
			{
				PageInfo page = this._pages[i];
				bool field_IsVisibleOnThisPage = page.GetPageFieldInfo(fld) != null;

				// Fixed fields are on no page, so they also take the not-visible branch below,
				// which adds each passed page's extent to extent and subtracts it from scrollPos
				// until the page containing scrollPos is reached.
				if (isInFixedArea)
				{
					// scrollPos is compared with CoreUtilities.LessThan against the page's used
					// extent; position 0 always matches the first page.
					if (CoreUtilities.LessThan(scrollPos, page.ExtentUsed) || scrollPos == 0)
					{
						if (fld.FixedLocationResolved == FixedFieldLocation.FixedToNearEdge)
						{
							// Near-fixed position is the reserved margin plus the scaled slots
							// before the field.
							extent += page.ReservedNearOffset;

							for (int j = firstSlot - 1; j >= 0; j--)
							{
								extent += this._slotExtents[j];
							}
						}
						else
						{
							// Far-fixed position is measured back from the page end; the last page
							// uses at most its used extent, so far fields sit right after the
							// content.
							extent += (i == this._pages.Count - 1
								? Math.Min(page.ExtentUsed, page.OverallPanelExent)
								: page.OverallPanelExent);

							for (int j = this._slotExtents.Length - 1; j >= firstSlot; j--)
							{
								extent -= this._slotExtents[j];
							}
						}

						return extent;
					}
				}

				// Pages before the field's page, or not holding it, add their full extent.
				if (firstSlot > page.LastSlot || !field_IsVisibleOnThisPage)
				{
					scrollPos -= page.OverallPanelExent;
					extent += page.OverallPanelExent;
				}
				else
				{
					// A too-large field copy that started on an earlier page is placed at the
					// start of this page.
					if (firstSlot < page.FirstSlot)
					{
						return extent;
					}

					// Page-local slot offset plus the near fixed and reserved extents, on top of
					// the earlier pages' total.
					return extent + page.GetOffset(firstSlot) + page.NearFixedExtent + page.ReservedNearOffset;
				}
			}

			// A fixed field not placed by the page loop is positioned relative to the report's
			// total extent.
			if (isInFixedArea == true)
			{
				extent = this.OverallExtent;

				if (fld.FixedLocationResolved == FixedFieldLocation.FixedToNearEdge)
				{
					extent -= this._fixedNearExtent + this._fixedFarExtent;

					for (int i = firstSlot - 1; i >= 0; i--)
					{
						extent += this._slotExtents[i];
					}
				}
				else
				{
					for (int i = this._slotExtents.Length - 1; i >= firstSlot; i--)
					{
						extent -= this._slotExtents[i];
					}
				}

				return extent;
			}

			// A non-fixed field found on no page gets offset 0.
			return 0;
		}

		/// <summary>
		/// ConditionalAttribute removes calls to this method unless DEBUG_PRINT is defined.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_PRINT")]
		internal static void Output(string message, params object[] args)
		{
		}


		/// <summary>
		/// One label copy for one page: Offset is its absolute position along the report and Extent
		/// its length on that page.
		/// </summary>
		internal class FieldGroupLabelPresenterPageHolder
		{
			public FieldGroupLabelPresenterPageHolder(FieldGroupLabelPresenter labelPresenter, int pageIndex, double offset, double extent)
			{
				this.LabelPresenter	 = labelPresenter;
				this.PageIndex		 = pageIndex;
				this.Offset			 = offset;
				this.Extent			 = extent;
			}

			public FieldGroupLabelPresenter LabelPresenter { get; private set; }
			public int PageIndex { get; private set; }
			public double Offset { get; private set; }
			public double Extent { get; private set; }
			/// <summary>
			/// Size from the first arrange; later arranges reuse it.
			/// </summary>
			public Size? CachedSize { get; set; }

			public override string ToString()
			{
				return String.Format("{0} - PageIndex={1}; Offset={2}; Extent={3}", this.LabelPresenter.FieldGroup.Name, this.PageIndex, this.Offset, this.Extent);
			}

			public static IEnumerable<FieldGroupLabelPresenter> GetLabelPresenters(IList<FieldGroupLabelPresenterPageHolder> pageHolders)
			{
				foreach (FieldGroupLabelPresenterPageHolder pageHolder in pageHolders)
					yield return pageHolder.LabelPresenter;
			}

			/// <summary>
			/// Groups holders by field group, keeping their original order in each list.
			/// </summary>
			public static IDictionary<FieldGroup, IList<FieldGroupLabelPresenterPageHolder>> ToDictionary(IList<FieldGroupLabelPresenterPageHolder> pageHolders)
			{
				Dictionary<FieldGroup, IList<FieldGroupLabelPresenterPageHolder>> labelHolders = new Dictionary<FieldGroup, IList<FieldGroupLabelPresenterPageHolder>>();

				foreach (var pageHolder in pageHolders)
				{
					IList<FieldGroupLabelPresenterPageHolder> fglPageHolders = null;

					FieldGroup group = pageHolder.LabelPresenter.FieldGroup;
					if (labelHolders.TryGetValue(group, out fglPageHolders) == false)
					{
						fglPageHolders = new List<FieldGroupLabelPresenterPageHolder>(5);
						labelHolders.Add(group, fglPageHolders);
					}

					fglPageHolders.Add(pageHolder);
				}

				return labelHolders;
			}
		}

		/// <summary>
		/// One printed page: which slots it covers, the fields on it and its split into reserved
		/// near margin, near fixed area, scrollable area and far fixed area.
		/// </summary>
		internal class PageInfo
		{
			/// <summary>
			/// Null until InitializeFieldOffsets; GetPageFieldInfo must not be called before then.
			/// </summary>
			Dictionary<FieldItem, PageFieldInfo> _finalFieldInfos;
			/// <summary>
			/// Mutable while the constructor distributes fields; wrapped read-only at the end of
			/// InitializeFieldOffsets, after which AddFieldInfo throws.
			/// </summary>
			IList<PageFieldInfo> _fieldInfos;

			private double _overallPanelExtent;

			private int _firstSlot;
			private int _lastSlot;
			private double _extentUsed;

			private double _fixedNearExtent;
			private double _fixedFarExtent;
			private double _scrollableExtent;

			private double _nearReservedExtent;

			/// <summary>
			/// Per-slot extents of this page only, index 0 being _firstSlot; built by
			/// InitializeFieldOffsets.
			/// </summary>
			private double[] _slotExtents;

			internal PageInfo(double overallPanelExtent, double fixedNearExtent, double fixedFarExtent, double nearReservedExtent)
			{
				this._nearReservedExtent = nearReservedExtent;

				this._fixedNearExtent = fixedNearExtent;
				this._fixedFarExtent = fixedFarExtent;

				// Example: panel 800, fixed 100 and 50, reserved 30 leaves 620 scrollable;
				// negative results are clamped to 0.
				this._scrollableExtent = Math.Max(0, overallPanelExtent - (fixedNearExtent + fixedFarExtent + nearReservedExtent));

				this._overallPanelExtent = overallPanelExtent;
				this._fieldInfos = new List<PageFieldInfo>();
				// -1 marks a page with no fields; UpdateFirstAndLastSlots takes the first field's
				// slots from this state.
				this._firstSlot = -1;
				this._lastSlot = -1;
			}

			/// <summary>
			/// Replaces the list without updating _firstSlot and _lastSlot.
			/// </summary>
			internal void SetFieldInfos(List<PageFieldInfo> value)
			{
				_fieldInfos = value;
			}

			internal PageFieldInfo GetFirstDescendantField(FieldGroup group, bool assertIfNone = true)
			{
				foreach (PageFieldInfo info in FieldInfos)
				{
					Field field = info.FieldItem as Field;
					if (field != null && group.IsAncestorOf(field))
						return info;
				}

				return null;
			}

			internal void AddFieldInfo(PageFieldInfo pfi)
			{
				this._fieldInfos.Add(pfi);
				UpdateFirstAndLastSlots(pfi);
			}

			internal PageFieldInfo GetPageFieldInfo(FieldItem fld)
			{
				PageFieldInfo pfi;
				this._finalFieldInfos.TryGetValue(fld, out pfi);

				return pfi;
			}

			/// <summary>
			/// Sums this page's slot extents for the range, clipped to the page. Example: page at
			/// slots 4..7, range 3..5 gives indexes 0..1, slots 4 and 5.
			/// </summary>
			internal double GetExtent(int beginSlot, int endSlot)
			{
				int startIndex = Math.Max(0, beginSlot - this._firstSlot);
				int endIndex = Math.Min(this._slotExtents.Length - 1, endSlot - this._firstSlot);

				double extent = 0;

				for (int i = startIndex; i <= endIndex; i++)
				{
					extent += this._slotExtents[i];
				}

				return extent;
			}

			/// <summary>
			/// Sum of this page's slots before the given slot; a slot before the page gives 0 and a
			/// slot past the page gives the start of its last slot.
			/// </summary>
			internal double GetOffset(int slot)
			{
				int index = Math.Min(this._slotExtents.Length - 1, slot - this._firstSlot);
				double offset = 0;

				for (int i = 0; i < index; i++)
				{
					offset += this._slotExtents[i];
				}

				return offset;
			}

			/// <summary>
			/// Sets each field's offset (preferred extent from the page's first slot to the field's
			/// begin slot, plus nearOffset), stretches or clamps fields ending at the page's last
			/// slot, records used extent, builds per-slot extents and adds copies of too-large
			/// fields overlapping the page. Allowed once per page.
			/// </summary>
			internal void InitializeFieldOffsets(FieldGridBagLayoutManager lm, bool isVertical, 
												IEnumerable<PageFieldInfo> fieldsTooLargeToFit, 
												Dictionary<FieldItem, PageFieldInfo> allFields,
												bool extendEndingFieldsToFill,
												bool hasGroups = false, 
												double nearOffset = 0, 
												double scaleFactor = 1)
			{
				if (this._finalFieldInfos != null)
					throw new InvalidOperationException("PageInfo is already initialized");

				_finalFieldInfos = new Dictionary<FieldItem, PageFieldInfo>(this._fieldInfos.Count);

				int previousBeginSlot = -1;
				double previousOffset = 0;

				this._extentUsed = 0;
				for (int i = 0; i < this._fieldInfos.Count; i++)
				{
					PageFieldInfo fieldInfo = this._fieldInfos[i];
					int beginSlot = fieldInfo.BeginSlot;

					// Consecutive fields sharing a begin slot reuse the offset; with groups
					// present it is recomputed for every entry.
					if (beginSlot != previousBeginSlot || hasGroups)
					{
						previousBeginSlot = beginSlot;

						if (beginSlot > this._firstSlot)
							previousOffset = lm.GetPreferredExtent(this._firstSlot, beginSlot - this._firstSlot, isVertical) * scaleFactor;
						else
							previousOffset = 0;
					}

					// Extents must be set before InitializeOffset, since PageFieldInfo rejects
					// InitializeExtent once an offset exists.
					if (extendEndingFieldsToFill == true && fieldInfo.EndSlot == this._lastSlot)
					{
						double specificFieldExtent = this._scrollableExtent - previousOffset;
						fieldInfo.InitializeExtent(specificFieldExtent);
					}
					// This is to take care of the field whose end extent is the last in the list. It
					// might be bigger than the rest of the page.
					else if (extendEndingFieldsToFill == false && fieldInfo.EndSlot == this._lastSlot)
					{
						double specificFieldExtent = this._scrollableExtent - previousOffset;
						if (fieldInfo.Extent > specificFieldExtent)
							fieldInfo.InitializeExtent(specificFieldExtent);
					}

					// Offsets here exclude the reserved near margin; callers such as GetOffset add
					// it.
					fieldInfo.InitializeOffset(previousOffset + nearOffset);

					if (!fieldInfo.IsGroup)
					{
						this._extentUsed = Math.Max(this._extentUsed, previousOffset + fieldInfo.Extent);
					}

					FieldItem fld = fieldInfo.FieldItem;
					this._finalFieldInfos.Add(fld, fieldInfo);
					// Throws if the item is already on another page.
					allFields.Add(fld, fieldInfo);
				}

				// Calculate the slot extents for this page on its own values.
				this._slotExtents = new double[this._lastSlot - this._firstSlot + 1];
				// Built from the page's own slot range; a page without fields (slots -1..-1) gets
				// one slot of extent 0.
				double totalSlotExtent = 0;
				for (int i = 0, slotCount = this._slotExtents.Length; i < slotCount; i++)
				{
					double slotExtent = this._firstSlot < 0 ? 0 : lm.GetPreferredExtent(this._firstSlot + i, 1, isVertical) * scaleFactor;
					this._slotExtents[i] = slotExtent;
					totalSlotExtent += slotExtent;
				}

				if (extendEndingFieldsToFill)
				{
					// The leftover scrollable space goes to the last slot. Example: scrollable
					// 500, slots summing 420 add 80 to the last slot.
					this._slotExtents[this._slotExtents.Length - 1] += Math.Max(this._scrollableExtent - totalSlotExtent, 0);
				}

				// Each too-large field is copied here if its slots overlap the page; one starting
				// on an earlier page gets a negative offset so it continues from there.
				foreach (PageFieldInfo fieldInfo in fieldsTooLargeToFit)
				{
					int beginSlot = fieldInfo.BeginSlot;
					if (beginSlot == this._firstSlot)
					{
						previousOffset = 0;
					}
					else if (beginSlot > this._firstSlot)
					{
						if (beginSlot > this._lastSlot)
							continue;

						previousOffset = lm.GetPreferredExtent(this._firstSlot, beginSlot - this._firstSlot, isVertical) * scaleFactor;
					}
					else
					{
						if (fieldInfo.EndSlot < this._firstSlot)
							continue;

						// Negative by the extent of the field's slots before this page.
						previousOffset = -lm.GetPreferredExtent(beginSlot, this._firstSlot - beginSlot, isVertical) * scaleFactor;
					}

					// A fresh copy per page, because an offset can be set only once on a
					// PageFieldInfo.
					PageFieldInfo pfiCopy = new PageFieldInfo(fieldInfo.Extent, fieldInfo.BeginSlot, fieldInfo.EndSlot, fieldInfo.FieldItem);
					pfiCopy.InitializeOffset(previousOffset + nearOffset);

					this._finalFieldInfos.Add(fieldInfo.FieldItem, pfiCopy);

					this._fieldInfos.Add(pfiCopy);

					this._extentUsed = Math.Max(this._extentUsed, previousOffset + pfiCopy.Extent);
				}

				// From here on, AddFieldInfo on this page throws, as ReadOnlyCollection rejects
				// additions.
				this._fieldInfos = new ReadOnlyCollection<PageFieldInfo>(_fieldInfos);
			}

			/// <summary>
			/// Leaves _firstSlot and _lastSlot unchanged; callers run RefreshFirstAndLastSlots
			/// afterward.
			/// </summary>
			internal void RemoveFieldInfo(PageFieldInfo pfi)
			{
				_fieldInfos.Remove(pfi);
			}

			internal void RefreshFirstAndLastSlots()
			{
				this._firstSlot = -1;
				this._lastSlot = -1;

				for (int i = 0, pfiCount = _fieldInfos.Count; i < pfiCount; i++)
				{
					UpdateFirstAndLastSlots(_fieldInfos[i]);
				}
			}

			/// <summary>
			/// Widens the page's slot range to include the field.
			/// </summary>
			private void UpdateFirstAndLastSlots(PageFieldInfo pfi)
			{
				if (this._firstSlot < 0 || this._firstSlot > pfi.BeginSlot)
				{
					this._firstSlot = pfi.BeginSlot;
				}

				if (pfi.EndSlot > this._lastSlot)
				{
					this._lastSlot = pfi.EndSlot;
				}
			}

			/// <summary>
			/// Every ancestor group of the page's fields; by default only groups whose begin slot
			/// lies inside the page's slot range. The returned set is new and may be modified by
			/// the caller.
			/// </summary>
			internal HashSet<FieldGroup> GetFieldGroups(Orientation orientation, bool startingOnThisPageOnly = true)
			{
				HashSet<FieldGroup> result = new HashSet<FieldGroup>();
				foreach (PageFieldInfo pfi in this.FieldInfos)
				{
					Field field = pfi.FieldItem as Field;
					if (field == null)
						continue;

					for (FieldGroup group = field.ParentFieldGroup; group != null; group = group.ParentFieldGroup)
					{
						if (!result.Contains(group))
						{
							bool okay = true;
							if (startingOnThisPageOnly)
							{
								int beginSlot, slotSpan, endSlot;
								group.GridPosition.GetSlots(orientation, out beginSlot, out slotSpan, out endSlot);

								if (beginSlot < this.FirstSlot || beginSlot > this.LastSlot)
									okay = false;
							}

							if (okay)
								result.Add(group);
						}
					}
				}

				return result;
			}

			/// <summary>
			/// Running sum of page extents. Example: pages of 700, 800 and 800 give offsets 0, 700
			/// and 1500.
			/// </summary>
			public static double[] GetPageOffsets(IList<PageInfo> pages)
			{ 
				double[] pageOffsets = new double[pages.Count];

				double runningOffset = 0;
				for (int i = 0, pageCount = pages.Count; i < pageCount; i++)
				{
					pageOffsets[i] = runningOffset;
					runningOffset += pages[i].OverallPanelExent;
				}

				return pageOffsets;
			}

			#region InternalProperty Getters
			/// <summary>
			/// Used scrollable extent plus the fixed areas and the reserved near margin.
			/// </summary>
			internal double ExtentUsed
			{
				get { return this._extentUsed + _fixedFarExtent + _fixedNearExtent + this._nearReservedExtent; }
			}

			internal int FieldCount
			{
				get { return this._fieldInfos.Count; }
			}

			internal int FirstSlot
			{
				get { return this._firstSlot; }
			}

			internal int LastSlot
			{
				get { return this._lastSlot; }
			}

			internal double OverallPanelExent
			{
				get { return this._overallPanelExtent; }
			}

			internal IList<PageFieldInfo> FieldInfos
			{
				get { return this._fieldInfos; }
			}

			internal double ScrollableExtent
			{
				get { return this._scrollableExtent; }
			}

			internal double ReservedNearOffset
			{
				get { return this._nearReservedExtent; }
			}

			internal double NearFixedExtent
			{
				get { return this._fixedNearExtent; }
			}

			internal double FarFixedExtent
			{
				get { return this._fixedFarExtent; }
			}

			#endregion InternalProperty Getters

		}

		/// <summary>
		/// One field or group placed on a page: the slots it covers, its extent and, once set, its
		/// offset within the page.
		/// </summary>
		internal class PageFieldInfo
		{
			double _extent;

			private FieldItem _fieldItem;

			private int _beginSlot;
			private int _endSlot;

			/// <summary>
			/// NaN until InitializeOffset; the offset can be set only once.
			/// </summary>
			private double _offset = double.NaN;

			internal PageFieldInfo(double extent, int beginSlot, int endSlot, FieldItem fieldItem)
			{
				this._extent = extent;

				this._beginSlot = beginSlot;
				this._endSlot = endSlot;

				this._fieldItem = fieldItem;
			}

			internal void InitializeOffset(double offset)
			{
				if (double.IsNaN(this._offset) == false)
					throw new InvalidOperationException();

				this._offset = offset;
			}

			/// <summary>
			/// Allowed only while the offset is still NaN.
			/// </summary>
			internal void InitializeExtent(double extent)
			{
				if (double.IsNaN(this._offset) == false)
					throw new InvalidOperationException();

				this._extent = extent;
			}


			#region Basic Getters
			internal int BeginSlot
			{
				get { return this._beginSlot; }
			}
			internal int EndSlot
			{
				get { return this._endSlot; }
			}
			internal double Extent
			{
				get { return this._extent; }
			}
			internal FieldItem FieldItem
			{
				get { return this._fieldItem; }
			}
			internal double Offset
			{
				get { return this._offset; }
			}
			internal bool IsGroup
			{
				get { return this._fieldItem is FieldGroup; }
			}
			#endregion Basic Getters

			public override string ToString()
			{
				if (this.FieldItem == null)
					return base.ToString();

				return String.Format("{0} [{1} - {2}]; Offset={3}; Extent={4};", this.FieldItem.Name, this.BeginSlot, this.EndSlot, Offset, Extent);
			}

		}

	}
}
