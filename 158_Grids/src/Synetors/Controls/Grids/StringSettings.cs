using System.Windows.Controls;
using System.ComponentModel;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Specifies custom strings for XamPivotGrid.
    /// Currently it is used only by XamPivotDataSlicer for localization.
	/// </summary>
	public class StringSettings : INotifyPropertyChanged
	{
		#region Member Variables

		private string _levelLabel;
		private string _hierarchyLabel;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes the StringSettings
		/// </summary>
		public StringSettings()
    	{    		
    		// The initial labels come from resources and raise no PropertyChanged.
    		this._levelLabel = GetString("Level_Label");
    		this._hierarchyLabel = GetString("Hierarchy_Label");
    	}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the text to display on the levels Label 
		/// </summary>
		public string LevelLabel
		{
			get
			{
				return this._levelLabel;
			}
			set
			{
				// String inequality compares by value, so assigning the same text raises no event.
				if (this._levelLabel != value)
				{
					this._levelLabel = value;
					this.OnPropertyChanged("LevelLabel");
				}
			}
		}

		/// <summary>
		/// Gets or sets the text to display on the hierarchies Label 
		/// </summary>
		public string HierarchyLabel
		{
			get
			{
				return this._hierarchyLabel;
			}
			set
			{
				// Uses the same equality rule as LevelLabel: only an actual text change notifies
				// listeners.
				if (this._hierarchyLabel != value)
				{
					this._hierarchyLabel = value;
					this.OnPropertyChanged("HierarchyLabel");
				}
			}
		}

		#endregion Properties

		#region Methods

		#region Private Methods

		private static string GetString(string resourceName)
		{
			return SR.GetString(resourceName);
		}

		#endregion Private Methods

		#endregion Methods

		#region Event Handling

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;



		/// <summary>
		/// Raises the PropertyChangedEvent
		/// </summary>
		/// <param name="propertyName"></param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The event is raised only when at least one handler is attached.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion INotifyPropertyChanged Members

		#endregion Event Handling
	}
}
