/*
 * Keeps a public, observable list of adapter rules in step with an inner implementation list, in
 * both directions. Edits made here go through the overrides, which apply them locally and then
 * repeat them on Inner at the same index. Changes raised by Inner go through
 * Inner_CollectionChanged, which replays them here. Two flags stop each direction from echoing
 * back into the other, so every change is applied once on each side.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Represents the collection of DataSeriesAdapterRules.
	/// </summary>
	public class DataSeriesAdapterRuleCollection : ObservableCollection<IDataSeriesAdapterRule>
	{
		/// <summary>
		/// While true, the overrides change only this list and skip Inner; it is set only while
		/// Inner_CollectionChanged replays a change from Inner.
		/// </summary>
		private bool _ignoreExternalChanges = false;
		/// <summary>
		/// While true, Inner_CollectionChanged returns at once; it is set around each forward to
		/// Inner so that Inner's own event for that change is not replayed here.
		/// </summary>
		private bool _ignoreInternalChanges = false;

		internal DataSeriesAdapterRuleCollection( Implementation.DataSeriesAdapterRuleCollection inner )
		{
			this.Inner = inner;
			// Only changes raised after this subscription are mirrored; items already in Inner are
			// not copied here.
			this.Inner.CollectionChanged += new NotifyCollectionChangedEventHandler( Inner_CollectionChanged );
		}

		private void Inner_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			if ( this._ignoreInternalChanges )
			{
				return;
			}
			this._ignoreExternalChanges = true;

			switch ( e.Action )
			{
				case NotifyCollectionChangedAction.Add:
					if ( e.NewItems != null )
					{
						for ( int i = 0; i < e.NewItems.Count; i++ )
						{
							// New items go to consecutive indices from NewStartingIndex: a start
							// of 1 with two items puts them at 1 and 2.
							this.Insert( i + e.NewStartingIndex, (IDataSeriesAdapterRule)e.NewItems[i] );
						}
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					if ( e.OldItems != null )
					{
						for ( int i = 0; i < e.OldItems.Count; i++ )
						{
							// Each removal shifts later items down, so the same index is removed
							// once per old item: a start of 2 with two items removes original
							// items 2 and 3.
							this.RemoveAt( e.OldStartingIndex );
						}
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					if ( e.OldItems != null )
					{
						for ( int i = 0; i < e.OldItems.Count; i++ )
						{
							this.RemoveAt( e.OldStartingIndex );
						}
					}
					if ( e.NewItems != null )
					{
						for ( int i = 0; i < e.NewItems.Count; i++ )
						{
							this.Insert( i + e.NewStartingIndex, (IDataSeriesAdapterRule)e.NewItems[i] );
						}
					}
					break;
				// Move from Inner is not repeated here, so after it the two lists can differ.
				case NotifyCollectionChangedAction.Move:
					break;
				case NotifyCollectionChangedAction.Reset:
					// Reset only empties this list; nothing is read back from Inner.
					this.Clear();
					break;
			}
			this._ignoreExternalChanges = false;
		}

		internal Implementation.DataSeriesAdapterRuleCollection Inner { get; set; }

		protected override void ClearItems()
		{
			if ( !this._ignoreExternalChanges )
			{
				this._ignoreInternalChanges = true;
				this.Inner.Clear();
				this._ignoreInternalChanges = false;
			}
			base.ClearItems();
		}

		protected override void InsertItem( int index, IDataSeriesAdapterRule item )
		{
			// Base runs first, so this list's own event fires before Inner changes at the same
			// index.
			base.InsertItem( index, item );

			if ( !this._ignoreExternalChanges )
			{
				this._ignoreInternalChanges = true;

				if ( item == null )
				{
					this.Inner.Insert( index, null );
				}
				else
				{
					this.Inner.Insert( index, item );
				}

				this._ignoreInternalChanges = false;
			}
		}

		protected override void RemoveItem( int index )
		{
			base.RemoveItem( index );

			if ( !this._ignoreExternalChanges )
			{
				this._ignoreInternalChanges = true;

				this.Inner.RemoveAt( index );

				this._ignoreInternalChanges = false;
			}

		}

		protected override void SetItem( int index, IDataSeriesAdapterRule item )
		{
			base.SetItem( index, item );

			if ( !this._ignoreExternalChanges )
			{
				this._ignoreInternalChanges = true;

				if ( item == null )
				{
					this.Inner[index] = null;
				}
				else
				{
					this.Inner[index] = item;
				}

				this._ignoreInternalChanges = false;
			}
		}

		protected override void MoveItem( int oldIndex, int newIndex )
		{
			base.MoveItem( oldIndex, newIndex );

			if ( !this._ignoreExternalChanges )
			{
				this._ignoreInternalChanges = true;

				this.Inner.Move( oldIndex, newIndex );

				this._ignoreInternalChanges = false;
			}
		}
	}
}
