using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A row item in a prohibition grid.
    /// </summary>
    internal class ProhibitionRowItem : BindableDynamicDictionary
    {



        #region Properties

        private Brush groupcolor;

        public Brush GroupColor
        {
            get { return groupcolor; }
            set
            {
                groupcolor = value;
                this.RaisePropertyChanged("GroupColor");
            }
        }

        private bool isfirst;

        public bool IsFirst
        {
            get { return isfirst; }
            set
            {
                isfirst = value;
                this.RaisePropertyChanged("IsFirst");
            }
        }

        private bool islast;

        public bool IsLast
        {
            get { return islast; }
            set
            {
                islast = value;
                this.RaisePropertyChanged("IsLast");
            }
        }



        #endregion
    }

    /// <summary>
    /// A strongly typed collection of <see cref="ProhibitionRowItem"/>s whose dynamic members are kept in line with an item template.
    /// </summary>
    internal class ProhibitionRowItemCollection : ObservableCollection<ProhibitionRowItem>
    {
        #region Constructors

        /// <summary>
        /// Constructor using the optional ItemTemplate
        /// </summary>
        /// <param name="template">The optional ItemTemplate</param>
        public ProhibitionRowItemCollection(ProhibitionRowItem template = null)
            : base()
        {
            if (template != null)
                this.ItemTemplate = template;
        }

        /// <summary>
        /// Constructor with a collection of items to populate the base collection and the optional ItemTemplate
        /// </summary>
        /// <param name="collection">A collection of items to populate the base collection.</param>
        /// <param name="template">The optional ItemTemplate</param>
        public ProhibitionRowItemCollection(IEnumerable<ProhibitionRowItem> collection, ProhibitionRowItem template = null)
            : base(collection)
        {
            if (template != null)
                this.ItemTemplate = template;
            else
            {
                // With no template given, the first item's empty copy becomes the template, so an
                // empty collection starts with none and key edits reach only the items until one
                // is set.
                if (collection != null && collection.Count() > 0)
                    this.ItemTemplate  = collection.First().EmptyCopy();
            }
        }

        #endregion

        #region Overrides & Properties

        public BindableDynamicDictionary ItemTemplate { get; set; }

        public IEnumerable<string> GetDynamicMemberNames()
        {
            // Member names come from the template when there is one, else from the first item;
            // null means neither exists, so callers must handle null rather than an empty
            // sequence.
            if (this.ItemTemplate != null)
                return this.ItemTemplate.GetDynamicMemberNames();
            else if (this.Count() > 0 && this.First() != null)
                return this.First().GetDynamicMemberNames();

            return null;
        }

        /// <summary>
        /// Checks whether the dynamic member exists in the template, or else in the first item.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key)
        {
            // Like the member names, this answers for the whole collection from one source,
            // assuming every item carries the same keys as the template.
            if (this.ItemTemplate != null)
                return this.ItemTemplate.ContainsKey(key);
            else if (this.Count() > 0 && this.First() != null)
                return this.First().ContainsKey(key);
            return false;
        }

        /// <summary>
        /// Adds the dynamic member to the template and to all items.
        /// </summary>
        /// <param name="key">The dynamic member being added.</param>
        public void AddKey(string key, object defaultvalue = null)
        {
            // The template is updated too, so items created from it later get the new column with
            // the same default value.
            if (this.ItemTemplate != null)
                this.ItemTemplate[key] = defaultvalue;
            foreach (ProhibitionRowItem p in this.Items)
                p[key] = defaultvalue;
        }

        /// <summary>
        /// Removes the dynamic member from the template and from all items.
        /// </summary>
        /// <param name="key">The dyanmic member to remove.</param>
        public void RemoveKey(string key)
        {
            if (this.ItemTemplate != null)
                this.ItemTemplate.RemoveKey(key);
            foreach (ProhibitionRowItem p in this.Items)
                p.RemoveKey(key);
        }

        /// <summary>
        /// Renames the member on the template and on every item, so existing values stay under the
        /// new name.
        /// </summary>
        public void ChangeKey(string oldkey, string newkey)
        {
            if (this.ItemTemplate != null)
                this.ItemTemplate.ChangeKey(oldkey, newkey);
            foreach (ProhibitionRowItem p in this.Items)
                p.ChangeKey(oldkey, newkey);
        }

        /// <summary>
        /// Encapsulate the ValueChanged events of the children so that a handler added here is also applied to all current children,
        /// and incoming children forward their changes to it.
        /// </summary>
        private event DictionaryValueChangedEventHandler valuechanged;
        public event DictionaryValueChangedEventHandler DictionaryValueChanged
        {
            add
            {
                // The handler is stored once, however often it is added, because OnValueChanged
                // forwards every item's change through this single list.
                if (valuechanged == null || !valuechanged.GetInvocationList().Contains(value))
                    valuechanged += value;
                // Items already present are made sure to forward through OnValueChanged exactly
                // once, so each of them raises the handler once.
                foreach (ProhibitionRowItem p in this.Items)
                {
                    p.ValueChanged -= OnValueChanged;
                    p.ValueChanged += OnValueChanged;
                }
            }
            remove
            {
                // Items reach the handler only through OnValueChanged, so removing it here is enough.
                valuechanged -= value;
            }

        }
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace are handled: items added later forward their changes through OnValueChanged,
            // and removed or replaced items are never unhooked.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
                || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
                foreach (ProhibitionRowItem p in e.NewItems.Cast<ProhibitionRowItem>())
                    p.ValueChanged += OnValueChanged;
            base.OnCollectionChanged(e);
        }

        private void OnValueChanged(object sender, DictionaryValueChangedEventArgs e)
        {
            if (this.valuechanged != null)
                this.valuechanged(sender, e);
        }
        #endregion
    }
}
