/*
 * Maps key arrays to values through a Dictionary using ArrayComparer, and keeps a list recording
 * each key array in the order it was first added. Keys, Values and enumeration walk that list and
 * look each value up in the dictionary. The indexer setter enforces MaxDepth and stores a copy of
 * each new key array. ReadXml and WriteXml store MaxDepth as an attribute and each entry as an
 * item element, with ReadHeader, ReadBody and WriteBody as hooks for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASATEC.Extensions.Comparers;

namespace BRASATEC.Shared.SpecializedCollections
{
    /// <summary>
    /// A dictionary keyed by a sequence of keys (dic[a, b] = v), compared element by element.
    /// Keys enumerate in the order they were first added. A maxDepth above 0 limits how many keys
    /// one entry may have.
    /// </summary>
    public class MultiKeyDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey[], TValue>>, IXmlSerializable
    {
        /// <summary>
        /// _items and _order must hold the same keys; the setter, Remove and Clear each update
        /// both.
        /// </summary>
        private readonly Dictionary<TKey[], TValue> _items = new Dictionary<TKey[], TValue>(new ArrayComparer<TKey>());
        private readonly List<TKey[]> _order = new List<TKey[]>();

        /// <summary>
        /// A MaxDepth of 0 turns the depth check off.
        /// </summary>
        public MultiKeyDictionary() : this(0) { }

        public MultiKeyDictionary(int maxDepth)
        {
            MaxDepth = maxDepth;
        }

        public int MaxDepth { get; private set; }

        public int Count => _items.Count;

        public IEnumerable<TKey[]> Keys => _order;

        public IEnumerable<TValue> Values => _order.Select(k => _items[k]);

        public TValue this[params TKey[] keys]
        {
            get
            {
                if (!_items.TryGetValue(keys, out var value))
                    throw new KeyNotFoundException("The keys (" + string.Join(", ", keys) + ") were not found.");
                return value;
            }
            set
            {
                // With MaxDepth 2, dic[a, b, c] = v throws; dic[a, b] = v is accepted.
                if (MaxDepth > 0 && keys.Length > MaxDepth)
                    throw new ArgumentException($"At most {MaxDepth} keys are allowed, {keys.Length} were given.");

                // An existing key only gets its value replaced and keeps its place in the order.
                if (!_items.ContainsKey(keys))
                {
                    // The copy keeps later changes to the caller's array from altering a stored
                    // key.
                    keys = (TKey[])keys.Clone();
                    _order.Add(keys);
                }

                _items[keys] = value;
            }
        }

        public bool ContainsKey(params TKey[] keys)
        {
            return _items.ContainsKey(keys);
        }

        public bool TryGetValue(TKey[] keys, out TValue value)
        {
            return _items.TryGetValue(keys, out value);
        }

        public bool Remove(params TKey[] keys)
        {
            if (!_items.Remove(keys))
                return false;

            // A linear search of the order list, so a removal costs time in proportion to Count.
            _order.RemoveAt(_order.FindIndex(k => k.SequenceEqual(keys)));
            return true;
        }

        public void Clear()
        {
            _items.Clear();
            _order.Clear();
        }

        public IEnumerator<KeyValuePair<TKey[], TValue>> GetEnumerator()
        {
            // Entries come in insertion order; changing the dictionary while enumerating makes the
            // list enumerator throw.
            return _order.Select(k => new KeyValuePair<TKey[], TValue>(k, _items[k])).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        protected virtual void ReadHeader(XmlReader reader)
        {
            // If the attribute is absent, MaxDepth keeps its current value.
            if (reader.MoveToAttribute("MaxDepth"))
                MaxDepth = XmlConvert.ToInt32(reader.Value);
            // Returns the reader to the element itself, so that Enter can read its start tag.
            reader.MoveToElement();
        }

        protected virtual void ReadBody(XmlReader reader) { }

        protected virtual void WriteBody(XmlWriter writer) { }

        public void ReadXml(XmlReader reader)
        {
            // Clearing first makes the read replace the contents. MaxDepth is read before any
            // items, so the setter checks the items against the stored depth.
            Clear();
            ReadHeader(reader);
            if (!XmlItems.Enter(reader))
                return;

            // Runs before the items, matching WriteBody, which writes ahead of them.
            ReadBody(reader);
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");
                var keys = XmlItems.Read<TKey[]>(reader, "keys");
                // Goes through the indexer, so each key is copied, ordered and depth-checked as on
                // any other add.
                this[keys] = XmlItems.Read<TValue>(reader, "value");
                reader.ReadEndElement();
                reader.MoveToContent();
            }

            XmlItems.Leave(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            // The attribute has to be written before any child element.
            writer.WriteAttributeString("MaxDepth", XmlConvert.ToString(MaxDepth));
            WriteBody(writer);
            // Written in insertion order, so ReadXml restores the same order.
            foreach (var kv in this)
            {
                writer.WriteStartElement("item");
                XmlItems.Write(writer, "keys", kv.Key);
                XmlItems.Write(writer, "value", kv.Value);
                writer.WriteEndElement();
            }
        }
    }
}
