/*
 * Holds the ten values of a dashboard tile customization: three strings, four booleans and three
 * ints. Each setter stores the value and then calls MarkDirty with the property's PascalCase name,
 * which is also its key in DashboardTileCustomizationDescriptionMetadata. The ClientName attribute
 * supplies the camelCase name. No setter validates or compares values, so assigning the value
 * already held still calls MarkDirty.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileCustomizationDescription : Description
    {
        private string _matchType;
        private string _propertyName;
        private string _propertyValueRef;
        /// <summary>
        /// The four collection flags are independent booleans, and nothing here stops several of
        /// them from being true at once. Any precedence between them lies with the code that reads
        /// them.
        /// </summary>
        private bool _isCollectionInsertionAtEnd;
        private bool _isCollectionInsertionAtStart;
        private bool _isCollectionInsertionAtIndex;
        /// <summary>
        /// The name keeps the spelling Removalt. That exact string appears in the field, the
        /// ClientName, the MarkDirty call and the metadata key, so a rename must change all four.
        /// </summary>
        private bool _isCollectionRemovaltIndex;
        /// <summary>
        /// CollectionIndex is a plain int with no range check. A negative value, or one past the
        /// end of a collection, is stored as given.
        /// </summary>
        private int _collectionIndex;
        private int _order;
        private int _matchParentIndex;
        /// <summary>
        /// Returns the same string that the metadata class uses as both its constructor key and its
        /// metadata key.
        /// </summary>
        public virtual string Type
        {
            get {
                return "DashboardTileCustomization";
            }
        }
        public DashboardTileCustomizationDescription()
        {
        }
        [System.Runtime.CompilerServices.ClientName("matchType")]
        public string MatchType
        {
            get {
                return this._matchType;
            }
            set {
                this._matchType = value;
                MarkDirty("MatchType");
            }
        }
        [System.Runtime.CompilerServices.ClientName("propertyName")]
        public string PropertyName
        {
            get {
                return this._propertyName;
            }
            set {
                this._propertyName = value;
                MarkDirty("PropertyName");
            }
        }
        /// <summary>
        /// The value is stored as a plain string here, while the metadata describes this key with a
        /// DataRef type entry rather than String.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("propertyValueRef")]
        public string PropertyValueRef
        {
            get {
                return this._propertyValueRef;
            }
            set {
                this._propertyValueRef = value;
                MarkDirty("PropertyValueRef");
            }
        }
        [System.Runtime.CompilerServices.ClientName("isCollectionInsertionAtEnd")]
        public bool IsCollectionInsertionAtEnd
        {
            get {
                return this._isCollectionInsertionAtEnd;
            }
            set {
                this._isCollectionInsertionAtEnd = value;
                MarkDirty("IsCollectionInsertionAtEnd");
            }
        }
        [System.Runtime.CompilerServices.ClientName("isCollectionInsertionAtStart")]
        public bool IsCollectionInsertionAtStart
        {
            get {
                return this._isCollectionInsertionAtStart;
            }
            set {
                this._isCollectionInsertionAtStart = value;
                MarkDirty("IsCollectionInsertionAtStart");
            }
        }
        [System.Runtime.CompilerServices.ClientName("isCollectionInsertionAtIndex")]
        public bool IsCollectionInsertionAtIndex
        {
            get {
                return this._isCollectionInsertionAtIndex;
            }
            set {
                this._isCollectionInsertionAtIndex = value;
                MarkDirty("IsCollectionInsertionAtIndex");
            }
        }
        [System.Runtime.CompilerServices.ClientName("isCollectionRemovaltIndex")]
        public bool IsCollectionRemovaltIndex
        {
            get {
                return this._isCollectionRemovaltIndex;
            }
            set {
                this._isCollectionRemovaltIndex = value;
                MarkDirty("IsCollectionRemovaltIndex");
            }
        }
        [System.Runtime.CompilerServices.ClientName("collectionIndex")]
        public int CollectionIndex
        {
            get {
                return this._collectionIndex;
            }
            set {
                this._collectionIndex = value;
                MarkDirty("CollectionIndex");
            }
        }
        [System.Runtime.CompilerServices.ClientName("order")]
        public int Order
        {
            get {
                return this._order;
            }
            set {
                this._order = value;
                MarkDirty("Order");
            }
        }
        [System.Runtime.CompilerServices.ClientName("matchParentIndex")]
        public int MatchParentIndex
        {
            get {
                return this._matchParentIndex;
            }
            set {
                this._matchParentIndex = value;
                MarkDirty("MatchParentIndex");
            }
        }
    }
}
