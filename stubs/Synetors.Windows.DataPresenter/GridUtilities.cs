// A stand-in for the DataPresenter's shared helpers that 102 calls and no folder holds: argument
// checks, comparisons, array helpers, the reflection handles of INotifyDataErrorInfo, and the
// property descriptor of a data item that is a plain value. Compiled into the
// Synetors.Windows.DataPresenter assembly (102); written from 102's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Windows.DataPresenter
{
    internal static class GridUtilities
    {
        internal delegate void MethodDelegate();

        internal static readonly Type INotifyDataErrorInfo_Type = typeof(INotifyDataErrorInfo);

        internal static readonly MethodInfo INotifyDataErrorInfo_GetErrors = typeof(INotifyDataErrorInfo).GetMethod(nameof(INotifyDataErrorInfo.GetErrors));

        internal static readonly Type INotifyDataErrorInfo_EventHandler_Type = typeof(EventHandler<DataErrorsChangedEventArgs>);

        internal static readonly Type ErrorsChangedEventManager_Type = typeof(ErrorsChangedEventManager);

        internal static readonly MethodInfo AddErrorsChangedHandler = typeof(ErrorsChangedEventManager).GetMethod(nameof(ErrorsChangedEventManager.AddHandler));

        internal static readonly MethodInfo RemoveErrorsChangedHandler = typeof(ErrorsChangedEventManager).GetMethod(nameof(ErrorsChangedEventManager.RemoveHandler));

        internal static readonly MethodInfo DataErrorsChangedEventArgs_PropertyName_Get = typeof(DataErrorsChangedEventArgs).GetProperty(nameof(DataErrorsChangedEventArgs.PropertyName)).GetGetMethod();

        internal static void ValidateNotNull(object value, string name = null)
        {
            if (value == null)
                throw new ArgumentNullException(name ?? "value");
        }

        internal static void LogDebuggerError(string message)
        {
            if (Debugger.IsLogging())
                Debugger.Log(0, "Error", message);
        }

        /// <summary>
        /// Tells the calculation adapter of a change of the record; formulas over the grid are not part
        /// of this program (the adapter, 134, is out of the build), so there is none to tell.
        /// </summary>
        internal static void NotifyCalcAdapter(DataPresenterBase dataPresenter, object item, string propertyName, object extraInfo)
        {
        }

        /// <summary>
        /// The errors as one text, a line each; null when there are none.
        /// </summary>
        internal static string ConcatenateErrors(IEnumerable errors)
        {
            var lines = errors?.Cast<object>().Where(e => e != null).Select(e => e.ToString()).Where(e => e.Length > 0).ToList();
            return lines == null || lines.Count == 0 ? null : string.Join(Environment.NewLine, lines);
        }

        internal static bool IsNullOrEmpty(object value) => value == null || (value is string text && text.Length == 0);

        internal static bool AreClose(double x, double y) => x == y || Math.Abs(x - y) < 1e-10 * (Math.Abs(x) + Math.Abs(y) + 10.0);

        internal static int Compare<T>(T x, T y) => Comparer<T>.Default.Compare(x, y);

        internal static void Swap<T>(T[] array, int i, int j)
        {
            T temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }

        internal static T[] ToArray<T>(IEnumerable<T> items) => items.ToArray();

        internal static void SetValue<T>(T[] array, int start, int count, T value)
        {
            for (int i = start; i < start + count && i < array.Length; i++)
                array[i] = value;
        }

        internal static FieldCollection GetFields(FieldLayout fieldLayout) => fieldLayout?.Fields;

        internal static FieldGridBagLayoutManager CreateGridBagLayoutManager(FieldLayout fieldLayout, LayoutManagerType type) => new FieldGridBagLayoutManager(fieldLayout, type);

        /// <summary>
        /// The field a cell or label element shows.
        /// </summary>
        internal static FieldItem GetFieldFromControl(Control control) =>
            (control as CellValuePresenter)?.Field ?? (FieldItem)(control as LabelPresenter)?.Field ?? (control as FieldGroupLabelPresenter)?.FieldGroup;

        /// <summary>
        /// Keeps elements of the type from scrolling themselves into view when focused.
        /// </summary>
        internal static void SuppressBringIntoView(Type type)
        {
            EventManager.RegisterClassHandler(type, FrameworkElement.RequestBringIntoViewEvent,
                new RequestBringIntoViewEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>
        /// Compares by each comparer in turn until one tells the items apart.
        /// </summary>
        internal class AggregateComparer<T> : IComparer<T>
        {
            private readonly IComparer<T>[] _comparers;

            internal AggregateComparer(IComparer<T>[] comparers)
            {
                _comparers = comparers;
            }

            public int Compare(T x, T y)
            {
                foreach (var comparer in _comparers)
                {
                    int result = comparer.Compare(x, y);
                    if (result != 0)
                        return result;
                }
                return 0;
            }
        }

        /// <summary>
        /// Keeps a method from being entered again for the same object while it runs.
        /// </summary>
        internal static class Antirecursion
        {
            [ThreadStatic]
            private static HashSet<Tuple<object, string>> _entered;

            internal static bool Enter(object item, string name, bool disallowMultipleEntries)
            {
                if (_entered == null)
                    _entered = new HashSet<Tuple<object, string>>();
                return _entered.Add(Tuple.Create(item, name)) || !disallowMultipleEntries;
            }

            internal static void Exit(object item, string name) => _entered?.Remove(Tuple.Create(item, name));
        }
    }

    /// <summary>
    /// Reads and writes the value a binding (a field's alternate binding or binding path) gives on a
    /// data item.
    /// </summary>
    internal static class BindingEvaluator
    {
        private static readonly DependencyProperty ValueProperty = DependencyProperty.RegisterAttached(
            "Value", typeof(object), typeof(BindingEvaluator));

        private static DependencyObject Bind(object item, BindingBase binding, BindingMode mode)
        {
            var target = new DependencyObject();
            var onItem = binding;
            if (binding is Binding b)
            {
                onItem = new Binding
                {
                    Path = b.Path,
                    Converter = b.Converter,
                    ConverterParameter = b.ConverterParameter,
                    ConverterCulture = b.ConverterCulture,
                    Mode = mode,
                    UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                    Source = item,
                };
            }
            BindingOperations.SetBinding(target, ValueProperty, onItem);
            return target;
        }

        internal static object GetValue(object item, BindingBase binding)
        {
            var target = Bind(item, binding, BindingMode.OneWay);
            object value = target.GetValue(ValueProperty);
            BindingOperations.ClearBinding(target, ValueProperty);
            return value;
        }

        /// <summary>
        /// Writes the value back through the binding; false when the binding's path cannot be written.
        /// </summary>
        internal static bool SetValue(object item, BindingBase binding, object value)
        {
            try
            {
                var target = Bind(item, binding, BindingMode.TwoWay);
                target.SetValue(ValueProperty, value);
                var expression = BindingOperations.GetBindingExpression(target, ValueProperty);
                expression?.UpdateSource();
                bool written = expression != null && !expression.HasError;
                BindingOperations.ClearBinding(target, ValueProperty);
                return written;
            }
            catch (InvalidOperationException)
            {
                // The binding's path ends in a property that cannot be written.
                return false;
            }
        }
    }

    /// <summary>
    /// The property of a data item that is a plain value (a number, a text): the item itself.
    /// </summary>
    internal class ValuePropertyDescriptor : PropertyDescriptor
    {
        private readonly Type _type;

        internal ValuePropertyDescriptor(Type type) : base("Value", null)
        {
            _type = type;
        }

        public override Type ComponentType => _type;
        public override bool IsReadOnly => true;
        public override Type PropertyType => _type;
        public override bool CanResetValue(object component) => false;
        public override object GetValue(object component) => component;
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) => throw new NotSupportedException();
        public override bool ShouldSerializeValue(object component) => false;
    }
}

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// The property of a data row view for a column of its table, with that column.
    /// </summary>
    internal class DataColumnPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor _inner;

        internal DataColumnPropertyDescriptor(System.Data.DataColumn column, PropertyDescriptor inner) : base(inner)
        {
            Column = column;
            _inner = inner;
        }

        internal System.Data.DataColumn Column { get; }

        public override Type ComponentType => _inner.ComponentType;
        public override bool IsReadOnly => _inner.IsReadOnly || Column.ReadOnly;
        public override Type PropertyType => _inner.PropertyType;
        public override bool CanResetValue(object component) => _inner.CanResetValue(component);
        public override object GetValue(object component) => _inner.GetValue(component);
        public override void ResetValue(object component) => _inner.ResetValue(component);
        public override void SetValue(object component, object value) => _inner.SetValue(component, value);
        public override bool ShouldSerializeValue(object component) => _inner.ShouldSerializeValue(component);
    }
}
