using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Base of the editors a <see cref="PropertyGridPropertyItem"/> shows. A derived editor
	/// creates its <see cref="EditorElement"/> in <see cref="Initialize"/>, names the element's
	/// value property (<see cref="ValueBindingSource"/>, <see cref="ValueBindingProperty"/>) and
	/// its value type, and says on which of the element's events an edited value is committed;
	/// the binding adapter then carries the value between the element and the property.
	/// </summary>
	internal abstract class PropertyGridTypeEditorBase : IDisposable
	{
		#region Member Variables

		private FrameworkElement _editorElement;
		private int _lostFocusSuspendCount;

		#endregion //Member Variables

		#region Properties

		internal PropertyGridPropertyItem PropertyItemToEdit { get; private set; }

		/// <summary>
		/// The element that edits the value. Setting it hooks the element's focus, key and
		/// selection events that may commit the value.
		/// </summary>
		internal FrameworkElement EditorElement
		{
			get { return _editorElement; }
			set
			{
				if (_editorElement == value)
					return;

				this.HookEditorElement(_editorElement, false);
				_editorElement = value;
				this.HookEditorElement(_editorElement, true);
			}
		}

		/// <summary>
		/// The type of value the editor's value property holds; source values are converted to
		/// and from it.
		/// </summary>
		internal Type NativeEditorType { get; set; }

		internal object ValueBindingSource { get; set; }

		internal DependencyProperty ValueBindingProperty { get; set; }

		internal bool CommitValueOnLostKeyboardFocus { get; set; }

		internal bool CommitValueOnLostFocus { get; set; }

		internal bool CommitValueOnEnterKeyPressed { get; set; }

		internal bool CommitValueOnSelectionChanged { get; set; }

		internal bool CommitValueOnPropertyChanged { get; set; }

		/// <summary>
		/// Set by the binding adapter: pushes the edited value to the property.
		/// </summary>
		internal Action CommitValueCallback { get; set; }

		/// <summary>
		/// Set by the binding adapter: called when the editor gets the focus.
		/// </summary>
		internal Action GotFocusCallback { get; set; }

		/// <summary>
		/// True for an editor made from an editor definition's template, which writes the item
		/// itself.
		/// </summary>
		internal virtual bool IsCustomEditor
		{
			get { return false; }
		}

		internal bool IsDisposed { get; private set; }

		#endregion //Properties

		#region Methods

		internal virtual void Initialize(PropertyGridPropertyItem propertyItem)
		{
			this.PropertyItemToEdit = propertyItem;
		}

		/// <summary>
		/// Converts a value of the property to the editor's value type, through the property's
		/// type converter where the types differ.
		/// </summary>
		internal virtual object ConvertToEditorValue(object value)
		{
			Type nativeType = this.NativeEditorType;
			if (value == null || nativeType == null || nativeType.IsInstanceOfType(value))
				return value;

			TypeConverter converter = this.GetConverter(value.GetType());
			if (nativeType == typeof(string))
				return converter != null ? converter.ConvertToString(null, CultureInfo.CurrentCulture, value) : value.ToString();

			if (converter != null && converter.CanConvertTo(nativeType))
				return converter.ConvertTo(null, CultureInfo.CurrentCulture, value, nativeType);

			return value;
		}

		/// <summary>
		/// Converts an edited value to the property's type, through the property's type converter
		/// where the types differ. A value that cannot be converted throws.
		/// </summary>
		internal virtual object ConvertFromEditorValue(object editorValue)
		{
			Type propertyType = this.PropertyItemToEdit.PropertyType;
			if (editorValue == null || propertyType.IsInstanceOfType(editorValue))
				return editorValue;

			Type underlyingType = Nullable.GetUnderlyingType(propertyType);
			if (underlyingType != null && editorValue is string && ((string)editorValue).Length == 0)
				return null;

			TypeConverter converter = this.GetConverter(propertyType);
			if (converter != null && converter.CanConvertFrom(editorValue.GetType()))
				return converter.ConvertFrom(null, CultureInfo.CurrentCulture, editorValue);

			return Convert.ChangeType(editorValue, underlyingType ?? propertyType, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Called by the binding adapter when the editor's value changed.
		/// </summary>
		internal void OnEditorValuePropertyChanged()
		{
			if (this.CommitValueOnPropertyChanged)
				this.CommitValue();
		}

		internal void SuspendLostFocusProcessing()
		{
			_lostFocusSuspendCount++;
		}

		internal void ResumeLostFocusProcessing()
		{
			if (_lostFocusSuspendCount > 0)
				_lostFocusSuspendCount--;
		}

		/// <summary>
		/// The state of the editor element to keep while the item has no element (such as the
		/// caret of a text box); none by default.
		/// </summary>
		internal virtual object GetEditorState()
		{
			return null;
		}

		internal virtual void RestoreEditorState(object state)
		{
		}

		public virtual void Dispose()
		{
			this.EditorElement = null;
			this.CommitValueCallback = null;
			this.GotFocusCallback = null;
			this.IsDisposed = true;
		}

		private TypeConverter GetConverter(Type type)
		{
			PropertyGridPropertyItem item = this.PropertyItemToEdit;
			if (item != null && item.Converter != null)
				return item.Converter;

			return TypeDescriptor.GetConverter(type);
		}

		private void CommitValue()
		{
			Action commit = this.CommitValueCallback;
			if (commit != null)
				commit();
		}

		private void HookEditorElement(FrameworkElement element, bool hook)
		{
			if (element == null)
				return;

			if (hook)
			{
				element.GotFocus += this.OnEditorGotFocus;
				element.LostFocus += this.OnEditorLostFocus;
				element.LostKeyboardFocus += this.OnEditorLostKeyboardFocus;
				element.PreviewKeyDown += this.OnEditorPreviewKeyDown;
				if (element is Selector)
					((Selector)element).SelectionChanged += this.OnEditorSelectionChanged;
			}
			else
			{
				element.GotFocus -= this.OnEditorGotFocus;
				element.LostFocus -= this.OnEditorLostFocus;
				element.LostKeyboardFocus -= this.OnEditorLostKeyboardFocus;
				element.PreviewKeyDown -= this.OnEditorPreviewKeyDown;
				if (element is Selector)
					((Selector)element).SelectionChanged -= this.OnEditorSelectionChanged;
			}
		}

		private void OnEditorGotFocus(object sender, RoutedEventArgs e)
		{
			Action callback = this.GotFocusCallback;
			if (callback != null)
				callback();
		}

		private void OnEditorLostFocus(object sender, RoutedEventArgs e)
		{
			if (this.CommitValueOnLostFocus && _lostFocusSuspendCount == 0)
				this.CommitValue();
		}

		private void OnEditorLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (this.CommitValueOnLostKeyboardFocus && _lostFocusSuspendCount == 0)
				this.CommitValue();
		}

		private void OnEditorPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (this.CommitValueOnEnterKeyPressed && e.Key == Key.Enter)
				this.CommitValue();
		}

		private void OnEditorSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.CommitValueOnSelectionChanged)
				this.CommitValue();
		}

		#endregion //Methods
	}
}
