// A stand-in for the parts of the Synetors WPF core that the DataPresenter (102) uses and no folder
// holds: the control base, the selection, resize, command and scroll host contracts, the
// binding-list weak-event manager and the property-descriptor providers.
// Compiled into the Synetors.Windows.DataPresenter assembly (102); written from 102's calls, with
// only the members it calls, each doing the plain work its name says. WPF does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

namespace Synetors
{
    internal interface IComplexFocusableControl
    {
        bool CanTabInternally(bool previous);
    }
}

namespace Synetors.Controls
{
    public enum TouchScrollMode { None, Horizontal, Vertical, Both }

    public enum TouchState { NotDown, Pending, Scrolling }

    internal interface ISupportScrollHelper
    {
        TouchScrollMode GetScrollModeFromPoint(Point point, UIElement elementDirectlyOver);
        double VerticalMax { get; }
        void InvalidateScrollLayout();
        void OnPanComplete();
        void OnStateChanged(TouchState newState, TouchState oldState);
    }
}

namespace Synetors.Windows.Controls
{
    /// <summary>
    /// The suite's control base.
    /// </summary>
    public abstract class IGControlBase : Control
    {
    }
}

namespace Synetors.Windows.Commands
{
    internal interface ICommandHost
    {
    }
}

namespace Synetors.Windows.Resizing
{
    internal interface IResizeHost
    {
    }
}

namespace Synetors.Windows.Selection
{
    /// <summary>
    /// An item that the selection strategies can select: a record, a field or a cell.
    /// </summary>
    public interface ISelectableItem
    {
        bool IsSelected { get; }
    }

    internal interface ISelectionHost
    {
    }
}

namespace Synetors.Windows.Scrolling
{
    internal interface IDeferredScrollHost
    {
    }
}

// Namespaces 102's files import and take nothing from.
namespace Synetors.Windows.Events
{
}

namespace Synetors.Shared
{
}

namespace Synetors.Windows.Helpers
{
    /// <summary>
    /// A data item that is itself a list, wrapped so that the grid shows it as one record.
    /// </summary>
    public class EnumerableObjectWrapper
    {
        public EnumerableObjectWrapper(IEnumerable items)
        {
            Items = items;
        }

        public IEnumerable Items { get; }
    }

    /// <summary>
    /// A set of objects.
    /// </summary>
    internal class HashSet
    {
        private readonly HashSet<object> _items = new HashSet<object>();

        internal int Count => _items.Count;

        internal void Add(object item) => _items.Add(item);

        internal void AddItems(IEnumerable items)
        {
            foreach (var item in items)
                _items.Add(item);
        }

        internal bool Exists(object item) => _items.Contains(item);
    }

    /// <summary>
    /// Listens weakly to the ListChanged event of a binding list.
    /// </summary>
    public class BindingListChangedEventManager : System.Windows.WeakEventManager
    {
        private static BindingListChangedEventManager Current
        {
            get
            {
                var manager = (BindingListChangedEventManager)GetCurrentManager(typeof(BindingListChangedEventManager));
                if (manager == null)
                {
                    manager = new BindingListChangedEventManager();
                    SetCurrentManager(typeof(BindingListChangedEventManager), manager);
                }
                return manager;
            }
        }

        public static void AddListener(IBindingList source, IWeakEventListener listener) => Current.ProtectedAddListener(source, listener);

        public static void RemoveListener(IBindingList source, IWeakEventListener listener) => Current.ProtectedRemoveListener(source, listener);

        protected override void StartListening(object source) => ((IBindingList)source).ListChanged += OnListChanged;

        protected override void StopListening(object source) => ((IBindingList)source).ListChanged -= OnListChanged;

        private void OnListChanged(object sender, ListChangedEventArgs e) => DeliverEvent(sender, e);
    }
}

namespace Synetors.Windows.Internal
{
    /// <summary>
    /// Describes the properties of a data source's items: those of a typed list, of an XML element,
    /// of an item's type (or of the item itself when it describes its own), or the item itself as
    /// its only value.
    /// </summary>
    public abstract class PropertyDescriptorProvider
    {
        /// <summary>
        /// What the properties come from: the list, the element, the type or the item.
        /// </summary>
        public abstract object Source { get; }

        public abstract string Name { get; }

        public abstract PropertyDescriptorCollection GetProperties();

        /// <summary>
        /// Whether the item, from the given source, has the properties this provider describes.
        /// </summary>
        public abstract bool IsCompatibleItem(object item, IEnumerable dataSource);

        internal bool IsSameAs(PropertyDescriptorProvider other) =>
            other != null && other.GetType() == this.GetType() && Equals(other.Source, this.Source);

        internal static PropertyDescriptorProvider Create(object item, IEnumerable dataSource)
        {
            if (dataSource is System.Data.DataView view)
                return new DataViewPropertyDescriptorProvider(view);
            if (dataSource is ITypedList typedList)
                return new TypedListPropertyDescriptorProvider(typedList);
            if (item is System.Xml.XmlNode node)
                return new XmlNodePropertyDescriptorProvider(node);
            if (item is ICustomTypeDescriptor descriptor)
                return new CustomTypeDescriptorPropertyDescriptorProvider(descriptor);
            Type type = item?.GetType() ?? ItemTypeOf(dataSource);
            if (type == null)
                return null;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                return new ValuePropertyDescriptorProvider(type);
            return new TypePropertyDescriptorProvider(type);
        }

        private static Type ItemTypeOf(IEnumerable dataSource)
        {
            var type = dataSource?.GetType();
            var enumerable = type?.GetInterfaces().Concat(new[] { type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            var itemType = enumerable?.GetGenericArguments()[0];
            return itemType == typeof(object) ? null : itemType;
        }
    }

    internal class TypePropertyDescriptorProvider : PropertyDescriptorProvider
    {
        private readonly Type _type;

        internal TypePropertyDescriptorProvider(Type type)
        {
            _type = type;
        }

        public override object Source => _type;

        public override string Name => _type.Name;

        public override PropertyDescriptorCollection GetProperties() => TypeDescriptor.GetProperties(_type);

        public override bool IsCompatibleItem(object item, IEnumerable dataSource) => item == null || _type.IsInstanceOfType(item);
    }

    /// <summary>
    /// The properties an item describes itself (a data row view, a dynamic item).
    /// </summary>
    internal class CustomTypeDescriptorPropertyDescriptorProvider : PropertyDescriptorProvider
    {
        private readonly ICustomTypeDescriptor _item;

        internal CustomTypeDescriptorPropertyDescriptorProvider(ICustomTypeDescriptor item)
        {
            _item = item;
        }

        public override object Source => _item.GetType();

        public override string Name => _item.GetClassName() ?? _item.GetType().Name;

        public override PropertyDescriptorCollection GetProperties() => _item.GetProperties();

        public override bool IsCompatibleItem(object item, IEnumerable dataSource) => item == null || item.GetType() == _item.GetType();
    }

    /// <summary>
    /// Items that are plain values: the item itself is the one property.
    /// </summary>
    internal class ValuePropertyDescriptorProvider : PropertyDescriptorProvider
    {
        private readonly Type _type;

        internal ValuePropertyDescriptorProvider(Type type)
        {
            _type = type;
        }

        public override object Source => _type;

        public override string Name => _type.Name;

        public override PropertyDescriptorCollection GetProperties() =>
            new PropertyDescriptorCollection(new PropertyDescriptor[] { new Synetors.Windows.DataPresenter.ValuePropertyDescriptor(_type) });

        public override bool IsCompatibleItem(object item, IEnumerable dataSource) => item == null || _type.IsInstanceOfType(item);
    }

    /// <summary>
    /// The properties a typed list gives its items.
    /// </summary>
    public class TypedListPropertyDescriptorProvider : PropertyDescriptorProvider
    {
        private readonly ITypedList _list;

        internal TypedListPropertyDescriptorProvider(ITypedList list)
        {
            _list = list;
        }

        public event EventHandler<PropertyDescriptorsChangedEventArgs> PropertyDescriptorsChanged;

        public override object Source => _list;

        public override string Name => _list.GetListName(null);

        public override PropertyDescriptorCollection GetProperties() => _list.GetItemProperties(null);

        public override bool IsCompatibleItem(object item, IEnumerable dataSource) => dataSource == null || ReferenceEquals(dataSource, _list);

        /// <summary>
        /// A binding list tells of new or removed properties itself.
        /// </summary>
        internal bool RaisesPropertyDescriptorsChangedEvent => _list is IBindingList;

        /// <summary>
        /// Tells the listeners when the list's properties differ from the known ones.
        /// </summary>
        internal void VerifyProperties(PropertyDescriptorCollection known)
        {
            var current = this.GetProperties().Cast<PropertyDescriptor>().Select(p => p.Name).ToList();
            var before = known.Cast<PropertyDescriptor>().Select(p => p.Name).ToList();
            if (!before.All(current.Contains))
                PropertyDescriptorsChanged?.Invoke(this, new PropertyDescriptorsChangedEventArgs(this));
        }
    }

    /// <summary>
    /// The columns of a data view's table, each with its column.
    /// </summary>
    internal class DataViewPropertyDescriptorProvider : TypedListPropertyDescriptorProvider
    {
        internal DataViewPropertyDescriptorProvider(System.Data.DataView view) : base(view)
        {
            View = view;
        }

        internal System.Data.DataView View { get; }

        public override PropertyDescriptorCollection GetProperties()
        {
            var columns = View.Table?.Columns;
            return new PropertyDescriptorCollection(base.GetProperties().Cast<PropertyDescriptor>()
                .Select(pd => columns != null && columns.Contains(pd.Name) ? new Synetors.Windows.DataPresenter.DataColumnPropertyDescriptor(columns[pd.Name], pd) : pd)
                .ToArray());
        }
    }

    /// <summary>
    /// The properties of XML elements: their attributes and child elements, gathered from the elements
    /// seen.
    /// </summary>
    internal class XmlNodePropertyDescriptorProvider : PropertyDescriptorProvider
    {
        private readonly string _name;
        private readonly List<PropertyDescriptor> _properties = new List<PropertyDescriptor>();

        internal XmlNodePropertyDescriptorProvider(System.Xml.XmlNode node)
        {
            _name = node.LocalName;
            this.MergePropertiesFromNode(node);
        }

        public override object Source => _name;

        public override string Name => _name;

        public override PropertyDescriptorCollection GetProperties() => new PropertyDescriptorCollection(_properties.ToArray());

        public override bool IsCompatibleItem(object item, IEnumerable dataSource) => item is System.Xml.XmlNode node && node.LocalName == _name;

        internal void MergePropertiesFromNode(System.Xml.XmlNode node)
        {
            var names = new List<string>();
            if (node.Attributes != null)
                names.AddRange(node.Attributes.Cast<System.Xml.XmlAttribute>().Select(a => a.LocalName));
            names.AddRange(node.ChildNodes.OfType<System.Xml.XmlElement>().Select(e => e.LocalName));
            foreach (var name in names.Distinct())
            {
                if (!_properties.Any(p => p.Name == name))
                    _properties.Add(new XmlNodePropertyDescriptor(name));
            }
        }

        /// <summary>
        /// The text of an element's attribute or child element of the name.
        /// </summary>
        private class XmlNodePropertyDescriptor : PropertyDescriptor
        {
            internal XmlNodePropertyDescriptor(string name) : base(name, null)
            {
            }

            public override Type ComponentType => typeof(System.Xml.XmlNode);
            public override bool IsReadOnly => false;
            public override Type PropertyType => typeof(string);
            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) => false;

            public override object GetValue(object component)
            {
                var node = (System.Xml.XmlNode)component;
                return node.Attributes?[Name]?.Value ?? node[Name]?.InnerText;
            }

            public override void SetValue(object component, object value)
            {
                var node = (System.Xml.XmlNode)component;
                var attribute = node.Attributes?[Name];
                if (attribute != null)
                    attribute.Value = Convert.ToString(value);
                else if (node[Name] != null)
                    node[Name].InnerText = Convert.ToString(value);
            }
        }
    }

    public class PropertyDescriptorsChangedEventArgs : EventArgs
    {
        public PropertyDescriptorsChangedEventArgs(PropertyDescriptorProvider provider)
        {
            Provider = provider;
        }

        public PropertyDescriptorProvider Provider { get; }
    }

    internal static class DataBindingUtilities
    {
        /// <summary>
        /// The object two items are compared by: a data row view's row, else the item.
        /// </summary>
        internal static object GetObjectForComparison(object item) => item is System.Data.DataRowView rowView ? rowView.Row : item;

        /// <summary>
        /// The value the source stores for "no value": DBNull for a data row's columns.
        /// </summary>
        internal static bool GetDataSourceNullValue(PropertyDescriptor propertyDescriptor, out object value)
        {
            bool isDataColumn = propertyDescriptor.ComponentType == typeof(System.Data.DataRowView);
            value = isDataColumn ? DBNull.Value : null;
            return isDataColumn;
        }
    }
}

namespace Synetors.Controls.Layouts.Primitives
{
}
