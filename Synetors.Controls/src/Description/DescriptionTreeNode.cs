using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A description flattened for serializing and path lookups: its type name and its set
    /// properties in order (nested descriptions are nodes themselves). Property names are
    /// compared without regard to case, so "type" finds "Type".
    /// </summary>
    internal class DescriptionTreeNode
    {
        private readonly List<DescriptionPropertyValue> _items = new List<DescriptionPropertyValue>();

        public string Type { get; set; }

        public List<DescriptionPropertyValue> Items()
        {
            return _items;
        }

        public void Add(string propertyName, object value)
        {
            DescriptionPropertyValue existing = this.Get(propertyName);
            if (existing != null)
            {
                existing.Value = value;
                return;
            }
            _items.Add(new DescriptionPropertyValue() { PropertyName = propertyName, Value = value });
        }

        public bool Has(string propertyName)
        {
            return this.Get(propertyName) != null;
        }

        public DescriptionPropertyValue Get(string propertyName)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                if (string.Equals(_items[i].PropertyName, propertyName, StringComparison.OrdinalIgnoreCase))
                {
                    return _items[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One property of a tree node with the metadata its type registered for it.
    /// </summary>
    internal class DescriptionPropertyValue
    {
        public string PropertyName { get; set; }

        public object Value { get; set; }

        public TypeDescriptionMetadata Metadata { get; set; }
    }
}
