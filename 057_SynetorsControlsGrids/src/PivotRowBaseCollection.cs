using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using Synetors.Collections;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Provides a collection of <see cref="PivotRowBase"/> instances for a single axis.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// A <see cref="PivotRowBaseCollection"/> wraps an underlying collection and contains one 
	/// <see cref="PivotRowBase"/> instance for each row within this axis of the <see cref="XamPivotGrid"/>'s data layout.
	/// </para>
	/// </remarks>
	public class PivotRowBaseCollection : INotifyPropertyChanged
	{
		#region Member variables

		/// <summary>
		/// All reads and Clear go straight to this collection; this class keeps no copy of the
		/// rows.
		/// </summary>
		private readonly Synetors.ICollectionBase _actualCollection;

		#endregion //Member variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PivotRowBaseCollection"/> class.
		/// </summary>
		/// <param name="actualCollection">The <see cref="CollectionBase"/> from which this PivotRowBaseCollection is created.</param>
		public PivotRowBaseCollection(Synetors.ICollectionBase actualCollection)
		{
			this._actualCollection = actualCollection;

			// The handler is never removed, so the wrapped collection keeps this wrapper alive for
			// as long as it lives.
			this._actualCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ActualCollection_CollectionChanged);
		}

		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Returns the actual collection that this collection wraps.
		/// </summary>
		public Synetors.ICollectionBase ActualCollection
		{
			get { return this._actualCollection; }
		}

		/// <summary>
		/// Gets the number of rows in this collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This returns the number of rows in the gridBase <see cref="XamPivotGrid"/>'s data layout along this axis.
		/// </para>
		/// </remarks>
		public int Count
		{
			get { return this.ActualCollection.Count; }
		}

		/// <summary>
		/// Gets the <see cref="PivotRowBase"/> instance at the specified position.
		/// </summary>
		public PivotRowBase this[int index]
		{
			// Items that are not PivotRowBase come back as null rather than throwing.
			get { return this.ActualCollection[index] as PivotRowBase; }
		}
		#endregion //Properties	
	
		#region Methods
		/// <summary>
		/// Searches for the specified <see cref="PivotRowBase"/> and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		/// <param name="item">The <see cref="PivotRowBase"/> instance for which to find.</param>
		/// <remarks>
		/// <para class="body">
		/// Searches for the instance from the beginning of this collection, and returns 
		/// the index of the first occurrence within the entire collection.
		/// </para>
		/// </remarks>
		public int IndexOf(PivotRowBase item)
		{
			return this.ActualCollection.IndexOf(item);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// As a result of removing the elements from the collection, the gridBase <see cref="XamPivotGrid"/>'s data
		/// layout for this axis will no longer have any headers along this axis.
		/// </para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Clear()
		{
			this.ActualCollection.Clear();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This allows iteration through the list of <see cref="PivotRowBase"/> instances that describe each row 
		/// within this axis of the gridBase <see cref="XamPivotGrid"/>'s data layout.
		/// </para>
		/// </remarks>
		public IEnumerator GetEnumerator()
		{
			return this.ActualCollection.GetEnumerator();
		}

		#endregion //Methods

		#region Event handlers

		#region ActualCollection_CollectionChanged
		private void ActualCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Every add, remove, reset or move in the wrapped collection is reported as a Count
			// change, since Count is its only property read from it.
			this.OnPropertyChanged("Count");
		}
		#endregion //ActualCollection_CollectionChanged

		#endregion //Event handlers
		
		#region INotifyPropertyChanged Members

		/// <summary>
		/// Notifies interested parties when a property changes value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Invokes the PropertyChanged event.
		/// </summary>
		/// <param name="name">The name of the property that has changed.</param>
		protected virtual void OnPropertyChanged( string name )
		{
			// The handler is copied into no local, so a subscriber removed on another thread
			// between the check and the call could make this throw; raising from the UI thread
			// avoids that.
			if ( this.PropertyChanged != null )
			{
				this.PropertyChanged( this, new PropertyChangedEventArgs( name ) );
			}
		}

		#endregion // INotifyPropertyChanged Members
	}
}
