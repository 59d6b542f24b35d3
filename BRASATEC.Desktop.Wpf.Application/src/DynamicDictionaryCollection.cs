using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BRASATEC.Desktop.Wpf.Application
{
    // Simple helper class.  This eases the creation of the dynamcially bound collections.  Instead of defining what properties we might need and then constructing a
    // BindableDynamicDictionary, a blank one is created with a default template.  This template can be edited to show or remove properties which will then propagate
    // out to all of the member dictionaries.  Template comes in on constructor, a template can be provided after the fact,
    // or the template is automatically created from the first item added if you initialize the collection to have at least one member.  
    // This also handles firing events for value changed.  These events are the dummy events that only exist on the BindableDynamicDictionary class.  This class
    // also allows you to indicate any of the fields to must be read-only.
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class DynamicDictionaryCollection : ObservableCollection<BindableDynamicDictionary>
    {
        public DynamicDictionaryCollection(BindableDynamicDictionary template = null)
        {
            if (template != null)
            {
                ItemTemplate = template;
            }
        }

        /// <summary>
        /// Items passed here are copied in without raising CollectionChanged, so they are hooked
        /// here as OnCollectionChanged hooks added items.
        /// </summary>
        public DynamicDictionaryCollection(IEnumerable<BindableDynamicDictionary> collection, BindableDynamicDictionary template = null) : base(collection)
        {
            foreach (BindableDynamicDictionary item in Items)
            {
                item.ValueChanged += OnValueChanged;
            }
            if (template != null)
            {
                ItemTemplate = template;
            }
            else if ((collection != null) && (collection.Any()))
            {
                // The template keeps only the first item's keys; its values are blanked by
                // EmptyCopy.
                ItemTemplate = collection.First().EmptyCopy();
            }
        }

        public BindableDynamicDictionary ItemTemplate { get; set; }

        readonly List<string> _readonlyfields = new List<string>();
        /// <summary>
        /// The setter copies the sequence and null clears it; the getter returns the live list.
        /// </summary>
        public IEnumerable<string> ReadOnlyFields
        {
            get
            {
                return _readonlyfields;
            }
            set
            {
                _readonlyfields.Clear();
                if (value != null)
                    _readonlyfields.AddRange(value);
            }
        }

        /// <summary>
        /// The template takes precedence, otherwise only the first item is consulted; returns null
        /// for an empty collection with no template.
        /// </summary>
        public IEnumerable<string> GetDynamicMemberNames()
        {
            if (ItemTemplate != null)
            {
                return ItemTemplate.GetDynamicMemberNames();
            }
            else if ((this.Any()) && (this.First() != null))
            {
                return this.First().GetDynamicMemberNames();
            }
            return null;
        }

        /// <summary>
        /// Same lookup order as GetDynamicMemberNames; false when there is neither a template nor
        /// an item.
        /// </summary>
        public bool ContainsKey(string key)
        {
            if (ItemTemplate != null)
            {
                return ItemTemplate.ContainsKey(key);
            }
            else if ((this.Any()) && (this.First() != null))
            {
                return this.First().ContainsKey(key);
            }
            return false;
        }


        /// <summary>
        /// Overwrites an existing value with defaultvalue on the template and every current item,
        /// each raising notifications; items added later do not get the key from this call.
        /// </summary>
        public void AddKey(string key, object defaultvalue = null)
        {
            if (ItemTemplate != null)
            {
                ItemTemplate[key] = defaultvalue;
            }

            foreach (BindableDynamicDictionary bdd in Items)
            {
                bdd[key] = defaultvalue;
            }
        }

        /// <summary>
        /// Removal raises no notifications, since BindableDynamicDictionary.RemoveKey raises none.
        /// </summary>
        public void RemoveKey(string key)
        {
            if (ItemTemplate != null)
            {
                ItemTemplate.RemoveKey(key);
            }
            foreach (BindableDynamicDictionary bdd in Items)
            {
                bdd.RemoveKey(key);
            }
        }

        /// <summary>
        /// Renaming raises no notifications either, so bindings on oldkey are not told about the
        /// change.
        /// </summary>
        public void ChangeKey(string oldkey, string newkey)
        {
            if (ItemTemplate != null)
            {
                ItemTemplate.ChangeKey(oldkey, newkey);
            }
            foreach (BindableDynamicDictionary bdd in Items)
            {
                bdd.ChangeKey(oldkey, newkey);
            }
        }

        // This is a fake event that is just latched onto all the child objects
        private event DictionaryValueChangedEventHandler valuechanged;
        /// <summary>
        /// The handler is kept here and reached through the forward every item is hooked to.
        /// </summary>
        public event DictionaryValueChangedEventHandler DictionaryValueChanged
        {
            add
            {
                if ((valuechanged == null) || (!valuechanged.GetInvocationList().Contains(value)))
                {
                    valuechanged += value;
                }
            }
            remove
            {
                valuechanged -= value;
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The new items of Add and Replace are hooked; Remove, Replace and Reset leave the
            // old items' OnValueChanged subscriptions in place.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (BindableDynamicDictionary item in e.NewItems.Cast<BindableDynamicDictionary>())
                {
                    item.ValueChanged += OnValueChanged;
                }
            }
            // Hooking before the base call means CollectionChanged handlers already see the new
            // item wired up.
            base.OnCollectionChanged(e);
        }

        void OnValueChanged(object sender, DictionaryValueChangedEventArgs e)
        {
            // The sender passed on is the item that changed, not this collection.
            valuechanged?.Invoke(sender, e);
        }
    }
}
