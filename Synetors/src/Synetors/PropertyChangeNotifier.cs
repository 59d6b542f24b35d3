using System.ComponentModel;

namespace Synetors
{
	/// <summary>
	/// Base for objects that tell bindings when one of their properties changes.
	/// </summary>
	public abstract class PropertyChangeNotifier : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Whether anything listens for PropertyChanged.
		/// </summary>
		protected bool HasListeners
		{
			get { return this.PropertyChanged != null; }
		}

		protected virtual void OnPropertyChanged( string propertyName )
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if ( handler != null )
				handler( this, new PropertyChangedEventArgs( propertyName ) );
		}

		protected void RaisePropertyChangedEvent( string propertyName )
		{
			this.OnPropertyChanged( propertyName );
		}
	}
}
