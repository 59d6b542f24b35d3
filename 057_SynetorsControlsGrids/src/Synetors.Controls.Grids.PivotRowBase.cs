/*
 * Base for grid rows that borrow a PivotCellsPanel from a recycling pool. Render attaches a panel
 * through RecyclingManager if none is held, measures it and returns its desired size, and Release
 * hands the panel back to the pool. The attach and release callbacks set and clear Control and
 * notify the panel. Height keeps a user-set value apart from the measured HeightInternal, and
 * IsHeightSetFromUser decides which of the two is read.
 */
using System.Windows;
using System.Windows.Controls;
using Synetors.Collections;
using Synetors;


namespace Synetors.Controls.Grids
{
	public abstract class PivotRowBase: RecyclingContainer<PivotCellsPanel>
	{
		#region Properties

		#region Public

		public virtual bool AllowSelection
		{
			get { return false; }
		}

		public PivotGridLayout GridLayout
		{
			get;
			private set;
		}

		public PivotCellsPanel Control
		{
			get;
			protected set;
		}

		public double Height
		{
			get { return HeightInternal; }
			set
			{
				// Negative values are ignored; any accepted value marks the height as user-set, so
				// measured heights are no longer reported.
				if (value < 0) return;
				if (_height != value)
				{
					IsHeightSetFromUser = true;
					_height = value;
					OnPropertyChanged("Height");
					GridLayout.Grid.InvalidateScrollPanel();
				}
			}
		}

		public bool IsMouseOver { get; protected internal set; }

		public bool IsActive { get; protected internal set; }
	
		#endregion

		internal virtual bool IsHeightSetFromUser
		{
			get;
			set;
		}

		#region Internal

		private double _heightInternal;

		public virtual double HeightInternal
		{
			get
			{
				// _height starts at -1 and is used only after the Height setter has stored a value
				// and raised the flag.
				return IsHeightSetFromUser ? _height : _heightInternal;
			}
			set
			{
				// Measured heights raise the same "Height" change notification as user-set
				// heights.
				if (_heightInternal != value)
				{
					_heightInternal = value;
					OnPropertyChanged("Height");
				}
			}
		}

		internal int Index { get; set; }

		internal int VisibleIndex { get; set; }

		protected internal virtual PivotCellCollection VisibleCells
		{
			get
			{
				return null;
			}
		}

		protected internal virtual PivotRowHoverType ResolveRowHover
		{
			get { return PivotRowHoverType.None; }
		}

		private double _height = -1;

		#endregion //Internal

		#endregion //Properties

		#region Ctor

		protected internal PivotRowBase(PivotGridLayout gridLayout)
		{
			GridLayout = gridLayout;
			IsHeightSetFromUser = false;
		}
		#endregion //Ctor

		#region Overrides

		protected override PivotCellsPanel CreateInstanceOfRecyclingElement()
		{
			return new PivotCellsPanel();
		}

		protected override void OnElementAttached(PivotCellsPanel element)
		{
			Control = element;
			Control.OnAttached(this);
		}

		protected override void OnElementReleased(PivotCellsPanel element)
		{
			if (element != null)
			{
				Control = null;
				element.OnReleased();
			}
		}
		#endregion //Overrides

		#region Methods

		/// <summary>
		/// When attaching produces no panel, the available size itself is returned as the desired
		/// size.
		/// </summary>
		internal virtual Size Render(Size availableSize, Panel owner)
		{
			if (Control == null)
			{
				RecyclingManager.Manager.AttachElement(this, owner);
			}
			if (Control != null)
			{
				// Invalidating first makes the panel measure again even when availableSize is
				// unchanged.
				Control.InvalidateMeasure();
				Control.Measure(availableSize);
				return Control.DesiredSize;
			}
			return availableSize;
		}

		internal bool Release(Panel owner)
		{
			return RecyclingManager.Manager.ReleaseElement(this, owner);
		}
		#endregion //Methods
	}
}
