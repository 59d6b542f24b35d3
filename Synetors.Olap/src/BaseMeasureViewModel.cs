using System;
using Synetors.Olap.Data;
using System.Linq;

namespace Synetors.Olap
{
    /// <summary>
    /// Base view model for a measure
    /// </summary>
    public class BaseMeasureViewModel : ViewModelBase, IMeasureViewModel, IAreaItemViewModel, IComparable
    {
        #region Members

        private IDataProvider _provider;
        private ICube _cube;
        private IMeasure _measure;
        private IFilterableMeasureViewModel _filterableMeasureViewModel;
        private IOlapViewModel _viewModel;

        #endregion // Members

        #region Constructor
        /// <summary>
        /// Creates a new instance of the base measure view model.
        /// </summary>
        /// <param name="olapViewModel"></param>
        /// <param name="provider"></param>
        /// <param name="cube"></param>
        /// <param name="measure"></param>
        public BaseMeasureViewModel(IOlapViewModel olapViewModel, IDataProvider provider, ICube cube, IMeasure measure)
        {
            this.ViewModel = olapViewModel;
            this.DataProvider = provider;
            this.Cube = cube;
            this.Measure = measure;

            // A filterable view model is created only when the view model supports filters and at
            // least one condition family is non-empty; otherwise FilterableMeasureViewModel stays
            // null.
            ISupportFilters filter = olapViewModel as ISupportFilters;
            if (filter != null && 
                ((filter.SupportedDateConditions != null && filter.SupportedDateConditions.Any()) ||
                (filter.SupportedLabelConditions != null && filter.SupportedLabelConditions.Any()) ||
                (filter.SupportedTopValueConditions != null && filter.SupportedTopValueConditions.Any()) ||
                (filter.SupportedValueConditions != null && filter.SupportedValueConditions.Any())))
            {
                this.FilterableMeasureViewModel = new FilterableMeasureViewModel(olapViewModel, measure);
            }
        }

        /// <summary>
        /// Creates an empty instance of the base measure.
        /// </summary>
        protected BaseMeasureViewModel()
            : base()
        { }
        #endregion // Constructor

        #region IMeasureViewModel Members

        /// <summary>
        /// Gets the associated data provider instance
        /// </summary>
        public IDataProvider DataProvider
        {
            get
            {
                return _provider;
            }
            private set
            {
                _provider = value;
            }
        }

        /// <summary>
        /// Gets the associated <see cref="Synetors.Olap.Data.IMeasure"/> object.
        /// </summary>
        public IMeasure Measure
        {
            get
            {
                return _measure;
            }
            private set
            {
                _measure = value;
            }
        }

        /// <summary>
        /// Gets the associated <see cref="Synetors.Olap.IFilterableMeasureViewModel"/>
        /// object.
        /// </summary>
        public IFilterableMeasureViewModel FilterableMeasureViewModel
        {
            get
            {
                return _filterableMeasureViewModel;
            }
            private set
            {
                _filterableMeasureViewModel = value;
            }
        }

        #endregion // IMeasureViewModel Members

        #region #IAreaItemViewModel Members

        /// <summary>
        /// Gets the associated caption.
        /// </summary>
        public string Caption
        {
            get
            {
                if (this.Measure == null)
                    return null;
                return this.Measure.Caption;
            }
        }

        /// <summary>
        /// Gets the compare key for the entity
        /// </summary>
        public object CompareKey
        {
            // The measure itself is the key, so two view models over an equal measure compare as
            // the same item.
            get { return this.Measure; }
        }

        #endregion //#IAreaItemViewModel Members

        #region IIOlapElementViewModel Members

        /// <summary>
        /// Gets the associated <see cref="Synetors.Olap.IOlapViewModel"/> object
        /// to which the current instance belongs.
        /// </summary>
        public IOlapViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
            private set
            {
                _viewModel = value;
            }
        }

        /// <summary>
        /// Gets the associated <see cref="Synetors.Olap.Data.ICube"/> object.
        /// </summary>
        public ICube Cube
        {
            get
            {
                return _cube;
            }
            private set
            {
                _cube = value;
            }
        }
        #endregion // IIOlapElementViewModel Members

        #region IComparable Members

        /// <summary>
        /// Compares the current member using the measure
        /// as the default compare key.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual int CompareTo(object obj)
        {
            // Returns 0 only when keys are equal and -1 otherwise, so this serves as an equality
            // test and not as an ordering.
            IAreaItemViewModel measure = obj as IAreaItemViewModel;
            // A null key on the other item never matches, even when this key is also null.
            if (measure != null && measure.CompareKey != null && measure.CompareKey.Equals(this.CompareKey))
                return 0;
            return -1;
        }
        #endregion
    }
}
