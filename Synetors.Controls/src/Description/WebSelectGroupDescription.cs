namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSelectGroup'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSelectGroupDescription : Description
    {
        private WebSelectItemDescription[] _items;
        private bool _disabled;

        /// <summary>
        /// This string matches the key under which the metadata class registers this description.
        /// </summary>
        public virtual string Type => "WebSelectGroup";
    
        public WebSelectGroupDescription()
        {
        }

        /// <summary>
        /// An array of `WebSelectItem`s to render the options of the group.
        /// </summary>

        [ClientName("items")]
        public WebSelectItemDescription[] Items
        {
            get
            {
                return this._items;
            }
            set
            {
                // The array reference is stored as given. Changing its elements later does not
                // mark Items dirty; only assigning the property does.
                this._items = value;
                MarkDirty(nameof(Items));
            }
        }

        /// <summary>
        /// Makes the component disabled. When the control is disabled all interactions are disabled. 
        /// The user cannot focus the control, nor can change its value, or call a method that will
        /// change the value such as <see cref="SelectComponent.Clear"/>.
        /// </summary>

        [ClientName("disabled")]
        public bool Disabled
        {
            get
            {
                return this._disabled;
            }
            set
            {
                this._disabled = value;
                MarkDirty(nameof(Disabled));
            }
        }
    }
}
