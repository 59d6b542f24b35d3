/*
 * Represents one row of the pivot result by joining a row-axis tuple to that row's cells, the cell
 * template chosen for it, its selection and visibility state, and its height. Setting Tuple runs
 * Resolve, which asks ResolveTemplate to score each tuple member and keeps the best match from the
 * grid's DataCellTemplates, unless an explicit DataCellTemplate has been set. Visibility changes
 * go through the grid, which can refuse them. An accepted change updates the layout's HiddenRows
 * list and its real scroll index map. A hidden row reports a height of 1 if it is the first of a
 * hidden run, and 0 otherwise.
 */
using System;
using System.Windows;
using Synetors.Olap.Data;
using System.Collections.ObjectModel;
using System.Linq;
using Synetors.Olap;


namespace Synetors.Controls.Grids
{
	public class PivotDataRow : PivotRowBase, IPivotSelectableItem, IDisposable
	{
		#region Fields

		/// <summary>
		/// Created on the first read of Cells and disposed in Dispose only if it exists.
		/// </summary>
		private PivotCellCollection _cells;
		private bool _isSelected;
		private bool _isVisible;
		/// <summary>
		/// Marks that _isTotal has been computed, so IsTotal asks the provider only once.
		/// </summary>
		private bool _isTotalSet;
		private bool _isTotal;
		private ITuple _tuple;
		private DataCellTemplate _dataCellTemplate;
		private PivotHeaderCell _leafHeaderCell;

		#endregion //Fields

		#region Properties

		#region Public
		public override bool AllowSelection
		{
			get { return true; }
		}

		public virtual PivotCellCollection Cells
		{
			get { return _cells ?? (_cells = new PivotCellCollection(this, GridLayout.Columns)); }
		}

		/// <summary>
		/// Builds a new collection on every read by copying this row's entries from the result cell
		/// matrix, one for each column-axis tuple; it is empty when there is no column axis.
		/// </summary>
		public Collection<ICell> Data
		{
			get
			{
				var collection = new Collection<ICell>();
				if (GridLayout.Result.ColumnAxis != null)
				{
					ICell[,] cells = GridLayout.Result.Cells;
					for (int i = 0; i < GridLayout.Result.ColumnAxis.Tuples.Count; i++)
					{
						ICell cell = cells[Index, i];
						collection.Add(cell);
					}
				}
				return collection;
			}
		}

		public bool IsTotal
		{
			get
			{
				if (_isTotalSet) return _isTotal;

				_isTotalSet = true;
				// The total flag depends on the row's position in the grid's DataRows at the first
				// read, because the result is cached.
				_isTotal = GridLayout.RowHeaderCellsProvider.IsTotal(GridLayout.Grid.DataRows.IndexOf(this));
				return _isTotal;
			}
		}

		public virtual bool IsSelected
		{
			get { return _isSelected; }
			// The setter asks the grid to select or unselect the row and stores nothing itself;
			// _isSelected is assigned only in SetSelected.
			set
			{
				if (value)
				{
					GridLayout.Grid.SelectRow(this, PivotInvokeAction.Code, 1);
				}
				else
				{
					GridLayout.Grid.UnselectRow(this);
				}
			}
		}

		public bool IsVisible { 
			get { return _isVisible; }
			set
			{
				if (_isVisible != value)
				{
					// A true result from OnRowVisibilityChanging cancels the change; the row
					// chooser's selection is then cleared if a grid panel and a chooser exist.
					if (!GridLayout.Grid.OnRowVisibilityChanging(this))
					{
						_isVisible = value;
						if (value)
						{
							GridLayout.HiddenRows.Remove(this);
						}
						else
						{
							GridLayout.HiddenRows.Add(this);
						}
						OnPropertyChanged("IsVisible");
						GridLayout.Grid.OnRowVisibilityChanged(this);
						// After an accepted change, the query count is reset, the real scroll
						// index map is cleared when no rows are hidden or rebuilt otherwise, and
						// the scroll panel is invalidated.
						GridLayout.QueringColumnsCount = 0;
						if (GridLayout.HiddenRows.Count == 0)
							GridLayout.RowRealScrollIndexies.Clear();
						else
							GridLayout.UpdateRowRealScollIndexies();
						GridLayout.Grid.InvalidateScrollPanel();
					}
					else
					{
						if (GridLayout.Grid.GridPanel != null && GridLayout.View.RowChooser != null)
						{
							GridLayout.View.RowChooser.SelectedIndex = -1;
						}
					}
				}
			}
		}

		public ITuple Tuple
		{
			get
			{
				return _tuple;
			}
			internal set
			{
				_tuple = value;
				Resolve();
			}
		}

		/// <summary>
		/// Joins member captions with "/", so members A and B give "A/B"; the text is empty when
		/// there is no tuple or no member.
		/// </summary>
		public string HeaderText
		{
			get
			{
				var result = string.Empty;
				if (Tuple != null)
				{
					foreach (IMember member in Tuple.Members)
					{
						result += member.Caption + "/";
					}
					if (result != string.Empty)
					{
						result = result.Substring(0, result.Length - 1);
					}
				}

				return result;
			}
		}

		public Style DataCellStyle { get; set; }

		public Style HeaderCellStyle { get; set; }

		public PivotHeaderCell LeafHeaderCell
		{
			get
			{
				return _leafHeaderCell ??
					(_leafHeaderCell = GridLayout.RowHeaderCellsProvider.GetLeafHeaderCell(Tuple, Index));
			}
		}

		public DataCellTemplate DataCellTemplate
		{
			get
			{
				return _dataCellTemplate;
			}
			// An explicit template also becomes the resolved template at once; assigning null also
			// clears the resolved template until Resolve runs again.
			set
			{
				DataCellTemplateResolved = value;
				_dataCellTemplate = value;
			}
		}
		#endregion //Public

		public DataCellTemplate DataCellTemplateResolved { get; internal set; }

		#region Overrides

		#region Internal

		protected internal override PivotCellCollection VisibleCells
		{
			get { return Cells; }
		}

		protected internal override PivotRowHoverType ResolveRowHover
		{
			get { return GridLayout.Grid.RowHover; }
		}

		/// <summary>
		/// Hidden rows always count as having a user-set height, so measuring does not replace
		/// their collapsed height.
		/// </summary>
		internal override bool IsHeightSetFromUser
		{
			get
			{
				if (!IsVisible) return true;
				return base.IsHeightSetFromUser;
			}
			set
			{
				base.IsHeightSetFromUser = value;
			}
		}

		public override double HeightInternal
		{
			get
			{
				// Rows 4 and 5 hidden give 1 for row 4 and 0 for row 5; every hidden row gives 0
				// when the hidden-axis setting is DoNotShow.
				if (!IsVisible)
				{
					PivotDataRow prev = null;
					if (Index > 0)
					{
						prev = GridLayout.Rows[Index - 1];
					}
					if (GridLayout.Grid.HiddenAxisSettings.HiddenAxis == HiddenAxis.DoNotShow || (prev != null && !prev.IsVisible))
					{
						return 0;
					}
					return 1;
				}
				else
				{
					return base.HeightInternal;
				}
			}
			set
			{
				base.HeightInternal = value;
			}
		}

		#endregion //Internal
		#endregion //Overrides
		#endregion //Properties

		#region Ctor

		protected internal PivotDataRow(PivotGridLayout gridLayout)
			: base(gridLayout)
		{
			_isVisible = true;
		}

		#endregion // Ctor

		#region Overrides

		#region Public

		protected override Type RecyclingElementType
		{
			get { return GridLayout.View.DataRowRecyclingElementType(); }
		}

		protected override PivotCellsPanel CreateInstanceOfRecyclingElement()
		{
			return GridLayout.View.DataRowCreateInstanceOfRecyclingElement();
		}

		protected override bool OnElementReleasing(PivotCellsPanel element)
		{
			// The panel of the row that holds the cell being edited stays attached; returning
			// false refuses the release.
			if (PivotCellEditController.CurrentEditCell != null && PivotCellEditController.CurrentEditCell.IsEditing &&
				element.Row == PivotCellEditController.CurrentEditCell.DataRow)
			{
				return false;
			}
			return base.OnElementReleasing(element);
		}

		#endregion //Public

		#endregion //Overrides

		#region Methods

		/// <summary>
		/// Changes visibility without events, without the grid's veto and without touching
		/// HiddenRows, but still rebuilds the scroll index map.
		/// </summary>
		internal void SetIsVisibleSilent(bool value)
		{
			_isVisible = value;
			GridLayout.UpdateRowRealScollIndexies();
		}

		internal ICell GetDataCell(int index)
		{
			return GridLayout.Result.Cells[Index, index];
		}

		protected internal virtual void SetSelected(bool isSelected)
		{
			_isSelected = isSelected;
			GridLayout.Grid.InvalidateScrollPanel();
		}

		/// <summary>
		/// Scores each template against one tuple member and the row hierarchy at the same
		/// position, giving a priority from 0 to 8. A template naming this hierarchy ranks above
		/// one naming none. Level LevelDepth + 1 ranks above level 0, and a matching label above an
		/// empty one. Priority 8 returns at once. Priority 7 always takes a later match, while the
		/// lower priorities replace the current pick only when they are strictly higher.
		/// </summary>
		private DataCellTemplate ResolveTemplate(int memberIndex, IMember member, AreaItemsCollection hierarhies, out int priority)
		{
			DataCellTemplate template = null;
			bool hasRowHierarchyChecked = true;
			int curPriority = 0;
			string rowHierarchy = "";
			int rowLevel = 0;
			string rowLabel = "";
			// A member beyond the number of row hierarchies gets no template and priority 0.
			if (hierarhies.Count <= memberIndex)
			{
				priority = 0;
				return null;
			}

			foreach (DataCellTemplate dct in GridLayout.Grid.DataCellTemplates)
			{
				if (hasRowHierarchyChecked)
				{
					rowHierarchy = dct.RowHierarchy;
					rowLevel = dct.RowLevel;
					rowLabel = dct.RowLabel;
				}
				bool hierarchyEqual = false;
				// Only FilterViewModelBase entries can match by caption; any other entry counts as
				// a non-matching hierarchy.
				var filterVm = hierarhies[memberIndex] as FilterViewModelBase;
				if (filterVm != null)
				{
					hierarchyEqual = rowHierarchy == filterVm.Caption;
				}
				bool levelTotal = rowLevel == member.LevelDepth + 1;
				bool labelCurrent = rowLabel == member.Caption;
				if (hierarchyEqual)
				{
					if (levelTotal)
					{
						if (labelCurrent)
						{
							priority = 8;
							return dct;
						}
						if (string.IsNullOrEmpty(rowLabel))
						{
							curPriority = 7;
							template = dct;
						}
					}
					else if (rowLevel == 0)
					{
						if (labelCurrent)
						{
							if (curPriority < 6)
							{
								curPriority = 6;
								template = dct;
							}
						}
						else
						{
							if (string.IsNullOrEmpty(rowLabel))
							{
								if (curPriority < 5)
								{
									curPriority = 5;
									template = dct;
								}
							}
						}
					}
				}
				else
				{
					if (string.IsNullOrEmpty(rowHierarchy))
					{
						if (levelTotal)
						{
							if (labelCurrent)
							{
								if (curPriority < 4)
								{
									curPriority = 4;
									template = dct;
								}
							}
							else
							{
								if (string.IsNullOrEmpty(rowLabel))
								{
									if (curPriority < 3)
									{
										curPriority = 3;
										template = dct;
									}
								}
							}
						}
						else
						{
							if (rowLevel == 0)
							{
								if (labelCurrent)
								{
									if (curPriority < 2)
									{
										curPriority = 2;
										template = dct;
									}
								}
							}
						}
					}
				}
			}
			priority = curPriority;
			return template;
		}

		/// <summary>
		/// A member's template wins only with a strictly higher priority, so ties go to the earlier
		/// member; if no member scores above 0, the previously resolved template is kept.
		/// </summary>
		private void Resolve()
		{
			if (DataCellTemplate != null)
			{
				DataCellTemplateResolved = DataCellTemplate;
				return;
			}

			int priority = 0;
			var resolveddataCellTemplate = DataCellTemplateResolved;
			for (int i = 0; i < Tuple.Members.Count; i++)
			{
				int curPriority;
				var dct = ResolveTemplate(i, Tuple.Members[i], GridLayout.Grid.DataSource.Rows, out curPriority);
				if (curPriority > priority)
				{
					resolveddataCellTemplate = dct;
					priority = curPriority;
				}
			}
			DataCellTemplateResolved = resolveddataCellTemplate;
		}

		#region IPivotSelectableItem Members

		bool IPivotSelectableItem.IsSelected
		{
			get
			{
				return IsSelected;
			}
			set
			{
				IsSelected = value;
			}
		}

		void IPivotSelectableItem.SetSelected(bool isSelected)
		{
			SetSelected(isSelected);
		}

		#endregion

		protected virtual void Dispose(bool disposing)
		{
			if (_cells != null)
			{
				_cells.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion //Methods
	}
}
