/*
 * Describes the arguments of a list panel's item event as a Description. It holds the item's
 * ListPanelItemModelDescription, the ListPanelDescription that raised the event, and two flags for
 * left button and double click. Each setter stores its value and calls MarkDirty with the
 * property's name. ListPanelDescriptionMetadata names this type as the args of ItemClickedRef and
 * calls ListPanelItemEventArgsDescriptionMetadata.Register for it.
 */
using System;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description {
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class ListPanelItemEventArgsDescription : Description {
        private ListPanelItemModelDescription _itemInfo;
        /// <summary>
        /// This holds a whole ListPanelDescription rather than a UID string like the rebind
        /// arguments' RowObjectRef, so these args carry a full description of the panel.
        /// </summary>
        private ListPanelDescription _listPanel;
        private bool _isLeftButton;
        private bool _isDoubleClick;
        /// <summary>
        /// Gets the default type for this description.
        /// </summary>
        public virtual string Type {
            get {
                return "ListPanelItemEventArgs";
            }
        }
        public ListPanelItemEventArgsDescription() {
        }
        /// <summary>
        /// Gets a ListPanelItemModel instance that contains information about a specific item
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("itemInfo")]
        public ListPanelItemModelDescription ItemInfo {
            get {
                return _itemInfo;
            }
            set {
                _itemInfo = value;
                MarkDirty("ItemInfo");
            }
        }
        /// <summary>
        /// Gets a ListPanel instance that is the object which raised the event
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("listPanel")]
        public ListPanelDescription ListPanel {
            get {
                return _listPanel;
            }
            set {
                _listPanel = value;
                MarkDirty("ListPanel");
            }
        }
        /// <summary>
        /// No summary describes these flags. Each is stored as given and named to MarkDirty, and
        /// nothing here ties IsDoubleClick to IsLeftButton.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("isLeftButton")]
        public bool IsLeftButton {
            get {
                return _isLeftButton;
            }
            set {
                _isLeftButton = value;
                MarkDirty("IsLeftButton");
            }
        }
        [global::System.Runtime.CompilerServices.ClientNameAttribute("isDoubleClick")]
        public bool IsDoubleClick {
            get {
                return _isDoubleClick;
            }
            set {
                _isDoubleClick = value;
                MarkDirty("IsDoubleClick");
            }
        }
    }
}
