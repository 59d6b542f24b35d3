using System.ComponentModel;

namespace Synetors.Olap
{
	/// <summary>
	/// Base class for view models that notify about property changes.
	/// </summary>
	public class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// Copied to a local so a handler removed between the null check and the call is not
			// invoked as null.
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
