using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// View model for the measure list.
    /// </summary>
    public class MeasureListViewModel : IMeasureListViewModel, IAreaItemViewModel, IComparable
    {
        #region Members

        private IList<IMeasure> _measuresList;

        private string _caption;
        #endregion // Members

        #region Constructor
        /// <summary>
        /// Creates a new instance of the measure list view model.
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="measures"></param>
        public MeasureListViewModel(string caption, AreaItemsCollection measures)
        {
            _caption = caption;
            // The measures are copied into a snapshot list; each item must be an IMeasureViewModel
            // or the cast throws.
            _measuresList = measures.Select(m => ((IMeasureViewModel)m).Measure).ToList();
            this.Measures = new OlapElementCollection<IMeasure>(_measuresList);
            Index = -1;
            // The handler holds this instance through the source collection's event and is never
            // removed.
            measures.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Measures_CollectionChanged);
        }

        /// <summary>
        /// Each change rebuilds the whole list and replaces Measures rather than editing it in
        /// place.
        /// </summary>
        private void Measures_CollectionChanged(object sender, 
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            AreaItemsCollection measures = (AreaItemsCollection)sender;
            _measuresList = measures.Select(m => ((IMeasureViewModel)m).Measure).ToList();
            this.Measures = new OlapElementCollection<IMeasure>(_measuresList);
        }
        #endregion // Constructor

        #region IMeasureListViewModel Members

        /// <summary>
        /// Returns a list of measures.
        /// </summary>
        public OlapElementCollection<IMeasure> Measures { get; private set; }

        /// <summary>
        /// Gets or sets the location of the measure list when viewed from the
        /// perspective of axis0 vs. axis1.
        /// </summary>
        public MeasureListLocation MeasureListLocation { get; set; }

        /// <summary>
        /// Returns the index of the current measure list within the axis.
        /// </summary>
        public int Index { get; set; }

        #endregion // IMeasureListViewModel Members

        #region IAreaItemViewModel Members

        /// <summary>
        /// Gets the associated caption.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
        }

        /// <summary>
        /// Gets the compare key for the entity
        /// </summary>
        public object CompareKey
        {
            // A null key means the list never equals another item by key.
            get { return null; }
        }

        #endregion // IAreaItemViewModel Members

        #region Public Methods

        /// <summary>
        /// Allows the measures in the list to be updated.
        /// </summary>
        /// <param name="measures"></param>
        public void UpdateMeasures(IList<IMeasure> measures)
        {
            // This replaces Measures without touching _measuresList, which the next collection
            // change will overwrite.
            this.Measures = new OlapElementCollection<IMeasure>(measures);
        }

        #endregion // Public Methods

        #region IComparable Members

        /// <summary>
        /// Always returning -1, even for itself, means the list never compares equal to anything,
        /// including another measure list.
        /// </summary>
        public int CompareTo(object obj)
        {
            // The measure list will always be considered a different type 
            // than all others.
            return -1;
        }

        #endregion
    }
}
