/*
 * Mirrors an inner implementation collection of data series as a public observable collection and
 * keeps both in step. Local edits go through the overrides, which apply them here and then repeat
 * them on Inner. Changes raised by Inner come through Inner_CollectionChanged and are replayed
 * here. A pair of flags keeps each replay from being forwarded back to where it came from.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Represents the collection of DataSeries.
	/// </summary>
	public class DataSeriesCollection : ObservableCollection<DataSeries>
	{
		/// <summary>
		/// Set only during Inner_CollectionChanged; it makes the overrides apply a replayed change
		/// here without sending it back to Inner.
		/// </summary>
		private bool _ignoreExternalChanges = false;
		/// <summary>
		/// Set around each forward to Inner; Inner's resulting event is then ignored by
		/// Inner_CollectionChanged instead of being applied a second time.
		/// </summary>
		private bool _ignoreInternalChanges = false;

		internal DataSeriesCollection( Implementation.DataSeriesCollection inner )
		{
			this.Inner = inner;
			// Items Inner already holds are not copied at this point; only later changes are
			// mirrored.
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
							// Each new item goes to NewStartingIndex plus its offset, for example
							// a start of 3 with two items fills 3 and 4.
							this.Insert( i + e.NewStartingIndex, (DataSeries)e.NewItems[i] );
						}
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					if ( e.OldItems != null )
					{
						for ( int i = 0; i < e.OldItems.Count; i++ )
						{
							// The index stays fixed because each removal pulls the next item into
							// that slot.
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
							this.Insert( i + e.NewStartingIndex, (DataSeries)e.NewItems[i] );
						}
					}
					break;
				// Move and Reset from Inner are repeated here, so after either of them this
				// collection holds the same order and content as Inner.
				case NotifyCollectionChangedAction.Move:
					this.Move( e.OldStartingIndex, e.NewStartingIndex );
					break;
				case NotifyCollectionChangedAction.Reset:
					this.Clear();
					// Reset is rebuilt from Inner in order; Add goes through InsertItem, but the
					// flag set above keeps these copies from being inserted into Inner again.
					for ( int i = 0; i < this.Inner.Count; i++ )
					{
						this.Add( this.Inner[i] );
					}
					break;
			}
			this._ignoreExternalChanges = false;
		}

		internal Implementation.DataSeriesCollection Inner { get; set; }

		protected override void ClearItems()
		{
			// Inner is cleared first with its event muted, then this collection; when the clear
			// came from Inner, only this collection is cleared.
			if ( !this._ignoreExternalChanges )
			{
				this._ignoreInternalChanges = true;
				this.Inner.Clear();
				this._ignoreInternalChanges = false;
			}
			base.ClearItems();

		}

		protected override void InsertItem( int index, DataSeries item )
		{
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

		protected override void SetItem( int index, DataSeries item )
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
			// Base moves first with the same indices, so Inner.Move sees the order this collection
			// had before the move.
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
