using System;
using System.Collections.ObjectModel;

namespace Synetors.Olap
{
    /// <summary>
    /// Model class that is used as the data source for the TreeView in Grid settings dialog.
    /// </summary>
    public class HierarchicalItem : ViewModelBase
    {
        private String _caption;
        private Object _dataObject;
        private ItemTypes _itemType;
        /// <summary>
        /// The child collection is created once and exposed read-only, so tree bindings keep the
        /// same instance.
        /// </summary>
        private ObservableCollection<HierarchicalItem> _items = new ObservableCollection<HierarchicalItem>();

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public String Caption
        {
            get { return _caption; }
            set
            {
                if (_caption != value)
                {
                    _caption = value;
                    this.OnPropertyChanged("Caption");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [expand when initialized].
        /// </summary>
        /// <value><c>true</c> if [expand when initialized]; otherwise, <c>false</c>.</value>
        public Boolean ExpandWhenInitialized { get; set; }

        /// <summary>
        /// Gets or sets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public Object DataObject
        {
            get
            {
                return _dataObject;
            }
            set
            {
                // DataObject uses reference comparison, so an equal but distinct object still
                // raises the change notification.
                if (_dataObject != value)
                {
                    _dataObject = value;
                    this.OnPropertyChanged("DataObject");
                }
            }
        }

        /// <summary>
        /// Gets the hierarchical items.
        /// </summary>
        /// <value>The items.</value>
        public ObservableCollection<HierarchicalItem> Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        public ItemTypes ItemType
        {
            get
            {
                return _itemType;
            }
            set
            {
                if (_itemType != value)
                {
                    _itemType = value;
                    this.OnPropertyChanged("ItemType");
                }
            }
        }
    }
}
