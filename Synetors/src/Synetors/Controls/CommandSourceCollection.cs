using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace Synetors.Controls
{
	/// <summary>
	/// The command sources of one element (<see cref="Commanding.CommandsProperty"/>); each source
	/// in it is attached to that element.
	/// </summary>
	public class CommandSourceCollection : FreezableCollection<CommandSource>
	{
		#region Member Variables

		private readonly List<CommandSource> _attached = new List<CommandSource>();
		private FrameworkElement _owner;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CommandSourceCollection()
		{
			((INotifyCollectionChanged)this).CollectionChanged += (s, e) => this.Synchronize();
		}

		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Creates a new collection.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return new CommandSourceCollection();
		}

		/// <summary>
		/// The collection is never frozen: it belongs to one element (see <see cref="CommandSource"/>).
		/// </summary>
		protected override bool FreezeCore(bool isChecking)
		{
			return false;
		}

		internal void SetOwner(FrameworkElement owner)
		{
			_owner = owner;
			this.Synchronize();
		}

		/// <summary>
		/// Attaches the sources now in the collection to the owner and detaches the others.
		/// </summary>
		private void Synchronize()
		{
			foreach (CommandSource source in _attached.ToArray())
			{
				if (_owner == null || !this.Contains(source))
				{
					source.Detach();
					_attached.Remove(source);
				}
			}

			if (_owner == null)
				return;

			foreach (CommandSource source in this)
			{
				if (!_attached.Contains(source))
				{
					source.Attach(_owner);
					_attached.Add(source);
				}
			}
		}

		#endregion //Methods
	}
}
