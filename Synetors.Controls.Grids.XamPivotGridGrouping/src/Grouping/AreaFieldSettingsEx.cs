using Synetors.Olap;

namespace Synetors.Controls.Grids.Grouping
{
	/// <summary>
	/// Area field settings of a <see cref="GroupingFlatDataSource"/>, which also say whether its
	/// rows groups may be changed.
	/// </summary>
	public class AreaFieldSettingsEx : AreaFieldSettings
	{
		private bool _allowRowsGroupsEditing = true;

		/// <summary>
		/// Gets or sets whether changes to the rows groups collection are allowed.
		/// </summary>
		public bool AllowRowsGroupsEditing
		{
			get { return _allowRowsGroupsEditing; }
			set
			{
				if (_allowRowsGroupsEditing != value)
				{
					_allowRowsGroupsEditing = value;
					var dataSource = OlapViewModel as GroupingFlatDataSource;
					if (dataSource != null)
					{
						dataSource.RowsGroups.IsEditable = _allowRowsGroupsEditing;
					}
					OnPropertyChanged("AllowRowsGroupsEditing");
				}
			}
		}
	}
}
