using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Synetors.Windows.Internal
{
	/// <summary>
	/// Calls a handler whenever a property of a source object changes, through a one-way binding
	/// held by the tracker (so no binding errors show where the source lacks the property). The
	/// tracker must be kept referenced for as long as the changes matter.
	/// </summary>
	public class PropertyValueTracker : DependencyObject
	{
		public delegate void PropertyValueChangedHandler();

		private static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target",
			typeof(object), typeof(PropertyValueTracker), new PropertyMetadata(null, OnTargetChanged));

		private PropertyValueChangedHandler _handler;
		private readonly bool _callAsynchronously;
		private DispatcherOperation _pending;

		public PropertyValueTracker(object source, string propertyPath, PropertyValueChangedHandler handler, bool callAsynchronously = false)
			: this(source, new PropertyPath(propertyPath), handler, callAsynchronously)
		{
		}

		public PropertyValueTracker(object source, DependencyProperty property, PropertyValueChangedHandler handler, bool callAsynchronously = false)
			: this(source, new PropertyPath("(0)", property), handler, callAsynchronously)
		{
		}

		private PropertyValueTracker(object source, PropertyPath path, PropertyValueChangedHandler handler, bool callAsynchronously)
		{
			_callAsynchronously = callAsynchronously;
			BindingOperations.SetBinding(this, TargetProperty, new Binding { Source = source, Path = path, Mode = BindingMode.OneWay });
			// Set last, so the value read when the binding is made is not reported as a change.
			_handler = handler;
		}

		/// <summary>
		/// Stops tracking: the binding is removed and the handler is no longer called.
		/// </summary>
		public void Deactivate()
		{
			_handler = null;
			BindingOperations.ClearBinding(this, TargetProperty);
		}

		private static void OnTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PropertyValueTracker tracker = (PropertyValueTracker)d;
			if (tracker._handler == null)
				return;

			if (!tracker._callAsynchronously)
			{
				tracker._handler();
				return;
			}

			if (tracker._pending == null)
			{
				tracker._pending = tracker.Dispatcher.BeginInvoke(new Action(delegate
				{
					tracker._pending = null;
					tracker._handler();
				}));
			}
		}
	}
}
