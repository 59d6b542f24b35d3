using System.ComponentModel;

namespace Synetors.Olap
{
	/// <summary>
	/// Contains settings related to olap axis fields.
	/// </summary>
	public class AreaFieldSettings : INotifyPropertyChanged
	{
		#region Private Members

		private bool _allowRowsEditing;
		private bool _allowColumnsEditing;
		private bool _allowFiltersEditing;
		private bool _allowMeasuresEditing;
		/// <summary>
		/// When this is null, the Allow* values are only stored. They are copied onto the view
		/// model's areas once one is assigned.
		/// </summary>
		private IOlapViewModel _olapViewModel;

		#endregion
		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="AreaFieldSettings"/>.
		/// </summary>
		public AreaFieldSettings()
		{
            // The backing fields start as false, so each assignment here counts as a change and
            // goes through the setter. No handler can be attached yet, so the raised events reach
            // nobody.
            AllowRowsEditing = true;
            AllowColumnsEditing = true;
            AllowFiltersEditing = true;
            AllowMeasuresEditing = true;
		}
		#endregion
		#region Public Members
		#region Properties
		

		/// <summary>
		/// Gets or sets whether changes to the rows collection are allowed. If set to false, the Rows property will be read-only.
		/// </summary>
		public bool AllowRowsEditing
		{
			get { return _allowRowsEditing; }
			set
			{
				// Assigning the current value again pushes nothing to the view model and raises no
				// PropertyChanged.
				if (_allowRowsEditing != value)
				{
					_allowRowsEditing = value;
					// If a view model is attached, the new value is applied to its Rows area right
					// away. Otherwise it is picked up when OlapViewModel is set.
					if (OlapViewModel != null)
					{
						OlapViewModel.Rows.IsEditable = _allowRowsEditing;
					}
					OnPropertyChanged("AllowRowsEditing");
				}
			}
		}

		/// <summary>
		/// Gets or sets whether changes to the columns collection are allowed. If set to false, the Columns property will be read-only.
		/// </summary>
		public bool AllowColumnsEditing
		{
			get { return _allowColumnsEditing; }
			set
			{
				if (_allowColumnsEditing != value)
				{
					_allowColumnsEditing = value;
					if (OlapViewModel != null)
					{
						OlapViewModel.Columns.IsEditable = _allowColumnsEditing;
					}
					OnPropertyChanged("AllowColumnsEditing");
				}
			}
		}

		/// <summary>
		/// Gets or sets whether changes to the filters collection are allowed. If set to false, the Filters property will be read-only.
		/// </summary>
		public bool AllowFiltersEditing
		{
			get { return _allowFiltersEditing; }
			set
			{
				if (_allowFiltersEditing != value)
				{
					_allowFiltersEditing = value;
					if (OlapViewModel != null)
					{
						OlapViewModel.Filters.IsEditable = _allowFiltersEditing;
					}
					OnPropertyChanged("AllowFiltersEditing");
				}
			}
		}

		/// <summary>
		/// Gets or sets whether changes to the measures collection are allowed. If set to false, the Measures property will be read-only.
		/// </summary>
		public bool AllowMeasuresEditing
		{
			get { return _allowMeasuresEditing; }
			set
			{
				if (_allowMeasuresEditing != value)
				{
					_allowMeasuresEditing = value;
					if (OlapViewModel != null)
					{
						OlapViewModel.Measures.IsEditable = _allowMeasuresEditing;
					}
					OnPropertyChanged("AllowMeasuresEditing");
				}
			}
		}
		#endregion
		#endregion
		#region Protected Members
		#region Properties
		/// <summary>
		/// Assigning a view model pushes all four flags onto its areas. Setting null only detaches;
		/// the previous model keeps whatever flags it had. This property raises no PropertyChanged.
		/// </summary>
		protected internal IOlapViewModel OlapViewModel
		{
			get { return _olapViewModel; }
			set
			{
				if (_olapViewModel != value)
				{
					_olapViewModel = value;
					// The flags are pushed every time a different model is assigned. This keeps
					// the newly attached areas consistent with these settings.
					if (_olapViewModel != null)
					{
						OlapViewModel.Rows.IsEditable = AllowRowsEditing;
						OlapViewModel.Columns.IsEditable = AllowColumnsEditing;
						OlapViewModel.Filters.IsEditable = AllowFiltersEditing;
						OlapViewModel.Measures.IsEditable = AllowMeasuresEditing;
					}
				}
			}
		}
		#endregion
		#region Methods

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The handler is read twice. Removing the only handler from another thread between the
			// check and the call would invoke null.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		} 
		#endregion
		#endregion
		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

	}
}
