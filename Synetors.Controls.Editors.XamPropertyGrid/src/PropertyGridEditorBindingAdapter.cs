	using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Synetors;
using System.Windows.Threading;
using System.ComponentModel;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Links an editor's value property to the edited property via two bound dependency properties:
	/// EditorValue on the editor side and SourceObjectValue on the source side. Guard flags stop
	/// each side's change handler from reacting to writes the adapter makes itself.
	/// </summary>
	internal class PropertyGridEditorBindingAdapter : DependencyObject
	{

		#region Private Members

		#region EditorValue Dependency Property

		public static readonly DependencyProperty EditorValueProperty = DependencyProperty.Register(
			"EditorValue", 
			typeof(object), 
			typeof(PropertyGridEditorBindingAdapter), 
			new PropertyMetadata(null, OnEditorValuePropertyChanged)
		);

		private static void OnEditorValuePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridEditorBindingAdapter bindingAdapter = o as PropertyGridEditorBindingAdapter;

            // Prevents the binding adapter from processing the editor's EditorValue as a new value in cases where precessing
            // of the EditorValue value would result in state corruption. The following situations would cause state corruption 
            // if this flag wasn't checked:
            //  - The binding adapter is in the process of setting the EditorValue property from the ConvertToEditorValue method
            //  - The binding adapter is in the TypeEditor Disconnect method being cleared as the result of a call to Binding.ClearBindings

            if (!bindingAdapter._ignoreEditorValueChanged && !bindingAdapter._disconnectingBindings)
            {
                // Records that the user changed the value; the commit callback does nothing unless
                // this flag is set.
                bindingAdapter._editorValueChanged = true;
                bindingAdapter._typeEditor.OnEditorValuePropertyChanged();
            }
		}

		public object EditorValue 
        {
			get { return this.GetValue(EditorValueProperty); }
			set { this.SetValue(EditorValueProperty, value); }
		}

		#endregion //EditorValue Dependency Property

		#region SourceObjectValue Dependency Property

		public static readonly DependencyProperty SourceObjectValueProperty = DependencyProperty.Register(
			"SourceObjectValue", 
			typeof(object), 
			typeof(PropertyGridEditorBindingAdapter),
			new PropertyMetadata(null, OnSourceObjectValuePropertyChanged)
		);

		private static void OnSourceObjectValuePropertyChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			PropertyGridEditorBindingAdapter bindingAdapter = o as PropertyGridEditorBindingAdapter;

			// Prevents the binding adapter from processing the editors SourceObjectValue as a new value in cases where precessing
			// of the SourceObjectValue value would result in state corruption. The following situations would cause state corruption 
			// if this flag wasn't checked:
			//  - The binding adapter is in the process of setting the SourceObject property from the ConvertFromEditorValue method
			//  - The binding adapter is in the TypeEditor Disconnect method being cleared as the result of a call to Binding.ClearBindings

			if ( !bindingAdapter._ignoreSourceObjectValueChanged && !bindingAdapter._disconnectingBindings )
			{ 
				// Update the editor with the new converted value
    			bindingAdapter.UpdateEditorValueWithConvertedSourceValue(e.NewValue);

                // Reached when the source changed on its own, so the grid is told about the new
                // value.
                PropertyGridPropertyItem propertyItem = bindingAdapter._typeEditor.PropertyItemToEdit;
                PropertyItemEventArgs args = new PropertyItemEventArgs(propertyItem);

                // While Connect is setting the binding the initial value is not a user change, so
                // the changing and changed events are skipped and only the item's state is
                // updated.
                if (false == bindingAdapter._settingSourceObjectBinding)
                    propertyItem.PropertyGrid.RaisePropertyItemValueChanging(args);

                // Notify the grid that the value has changed.
                propertyItem.SetValueInternal(e.NewValue);
                propertyItem.OnPropertyValueChanged();

                if (false == bindingAdapter._settingSourceObjectBinding)
                    propertyItem.PropertyGrid.RaisePropertyItemValueChanged(args);
			}
		}

		public object SourceObjectValue 
        {
			get { return this.GetValue(SourceObjectValueProperty); }
			set { this.SetValue(SourceObjectValueProperty, value); }
		}

		#endregion //SourceObjectValue Dependency Property

		#region MultiValueConverter

		/// <summary>
		/// Created lazily and only used by merged (multi-object) properties.
		/// </summary>
		private PropertyMultiValueConverter _propertyMultiValueConverter;
		private PropertyMultiValueConverter PropertyMultiValueConverter
		{
			get 
			{
				if (null == this._propertyMultiValueConverter)
					this._propertyMultiValueConverter = new PropertyMultiValueConverter();

				return this._propertyMultiValueConverter;
			}
		}

		#endregion //MultiValueConverter

		#region Misc

		private PropertyGridTypeEditorBase _typeEditor;

		private bool _ignoreSourceObjectValueChanged;
		private bool _ignoreEditorValueChanged;
		private bool _disconnectingBindings;

		internal Exception _bindingException;		

        private bool _editorValueChanged;

        private bool _settingSourceObjectBinding;

		#endregion //Misc

		#region SourceObjectBinding Proxy

		private List<SourceObjectBindingProxy> _sourceObjectBindingProxys;
		private List<SourceObjectBindingProxy> SourceObjectBindingProxys
		{
			get 
			{
				if (null == this._sourceObjectBindingProxys)
					this._sourceObjectBindingProxys = new List<SourceObjectBindingProxy>(3);
				return this._sourceObjectBindingProxys; 
			}
		}

		#endregion //SourceObjectBinding Proxy
		
		#endregion //Private Members

		#region Constructor

		internal PropertyGridEditorBindingAdapter(PropertyGridTypeEditorBase typeEditor)
		{
			this._typeEditor = typeEditor;
		}
		#endregion //Constructor

		#region Internal Methods

		#region Connect

		/// <summary>
		/// Sets up both bindings and the callbacks. Call it after the editor's Initialize, because
		/// ValueBindingSource and ValueBindingProperty must be set by then.
		/// </summary>
		internal void Connect()
		{
			PropertyGridTypeEditorBase typeEditor = this._typeEditor;

			// get the binding source property item
			PropertyGridPropertyItem propertyItem = this._typeEditor.PropertyItemToEdit; ;

			#region EditorValueBinding

			// Create a binding between the EditorValueProperty on this binding adapter and the property
			// to set on the editor (i.e.: For the XamTextEditor this is XamTextEditor.TextProperty.
			Binding editorValueBinding = new Binding()
			{
				Source = this._typeEditor.ValueBindingSource,
				Mode = BindingMode.TwoWay,
                Path = new PropertyPath(this._typeEditor.ValueBindingProperty),
                ValidatesOnDataErrors = true,
                ValidatesOnExceptions = true,
			};

			BindingOperations.SetBinding(this, PropertyGridEditorBindingAdapter.EditorValueProperty, editorValueBinding);

            // Setting the editor binding may fire the change handler once; that is not a user
            // edit, so the flag is reset.
            _editorValueChanged = false;

			#endregion //EditorValueBinding

			#region SourceObjectValueBinding

			try
			{ 
                _settingSourceObjectBinding = true;
                // Create the SourceObjectProperty -> SourceObject binding:
				if ( false == propertyItem.IsMergeParent )
				{
					Binding sourceObjectBinding = GetSourceObjectBindingForPropertyItem(propertyItem);
				
					// Set a binding on the SourceObject property to the data source
					BindingOperations.SetBinding(this, PropertyGridEditorBindingAdapter.SourceObjectValueProperty, sourceObjectBinding);
				}
				else
				{
					// For merged properties create a child binding for each merged child, and combine them with the 
					// merge value converter:
					MultiBinding mergeParentBinding = new MultiBinding();
					// Combines the children's values into one value for the grid and splits it
					// back when the value is written.
					mergeParentBinding.Converter = this.PropertyMultiValueConverter;
					mergeParentBinding.Mode = BindingMode.TwoWay;

                    foreach (PropertyGridPropertyItem childPropertyItem in propertyItem.MergedChildren)
                        mergeParentBinding.Bindings.Add(GetSourceObjectBindingForPropertyItem(childPropertyItem));

					// Set a binding on the SourceObject property to the data source
					BindingOperations.SetBinding(this, PropertyGridEditorBindingAdapter.SourceObjectValueProperty, mergeParentBinding);
				}
			}
			finally
			{
                _settingSourceObjectBinding = false;
            }

			// Push the value from the source object into the converter
			propertyItem.SetValueInternal(this.SourceObjectValue);

			#endregion //SourceObjectValueBinding

			#region TheEditor StateManagement Bindings

			// Custom properties may raise no change events, so the value is re-read on focus. Only
			// the first proxy is refreshed.
			if (propertyItem.IsTypeConverterCustomProperty)
			{
				// TypeConverter CustomProperties/Events don't have the change notifications the norm so
				// we need to check the sourceObject's value everytime the editor gets focus.
				//
				this._typeEditor.GotFocusCallback = () =>
				{
					if (this.SourceObjectBindingProxys.Count > 0)
					{
						this.SourceObjectBindingProxys[0].RefreshValue();
					}
				};
			}

			// Only setup these callbacks on editable properties
			if (false == propertyItem.IsReadOnly)
			{
				// The TypeEditor.CommitValueCallback is raised by the TypeEditor when it is in a state
				// where it desires that the changed EditorValueProperty value be pushed into the source object.
				
				this._typeEditor.CommitValueCallback = () =>
				{
					// The editor can be disposed before a queued commit runs; if the value is
					// unchanged, nothing is pushed and no events are raised.
					if(typeEditor.IsDisposed)
						return;						
					if(false == this._editorValueChanged)
						return;

                    // Custom editors write the property item themselves, so here only the
                    // conversion below runs.
                    if (typeEditor.IsCustomEditor == false)
                    {
                        // Propagate the new EditorValue back to the source object
                        propertyItem.SetEditorValueInternal(this.EditorValue);
                    }

                    XamPropertyGrid grid = propertyItem.PropertyGrid;
					PropertyItemEventArgs args = new PropertyItemEventArgs(propertyItem);
					grid.RaisePropertyItemValueChanging(args);

					bool successful = true;

					// Stops the source handler from echoing this write back into the editor.
					this._ignoreSourceObjectValueChanged = true;
					this._bindingException = null;
					try
					{
						// A conversion throw is caught below, while a binding update failure
						// reaches _bindingException through the exception filter. Either error
						// leads to the revert.
						this.SourceObjectValue = typeEditor.ConvertFromEditorValue(this.EditorValue);
					}
					catch (Exception ex)
					{
						successful = false;
						this._bindingException = ex;
					}
					finally
					{
						this._ignoreSourceObjectValueChanged = false;
                        // Transfer the value change back into the
                        // PropertyItem's value state and notify the
                        // grid and other listers that the value changed
					    if (successful == true)
					    {
                            // Push the converted value back into the property
                            // grid property item
                            propertyItem.SetValueInternal(this.SourceObjectValue);

                            propertyItem.OnPropertyValueChanged();
                            // If the filter caught an error, successful can be true and
                            // _bindingException set at once, so the changed event is still raised
                            // before the revert.
                            grid.RaisePropertyItemValueChanged(args);
					    }
					    // Check to see if the expression update caused an
					    // exception and if so restore the editor value to
					    // the last good source object value
					    if (this._bindingException != null)
					    {
                            // Showing the message box takes focus away; without the suspend,
                            // focus-loss processing would fire another commit.
                            typeEditor.SuspendLostFocusProcessing();
                            try
                            {
                                MessageBox.Show(_bindingException.Message, PropertyGridUtilities.GetString("LE_ErrorUpdatingPropertyValueTitle"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            finally
                            {
                                typeEditor.ResumeLostFocusProcessing();
                            }
                            this.RevertEditorValueToSourceObjectValue();
					    }
					    else if (successful)
					    {
					        // Re-converts the stored value so the editor shows its normalised
					        // form, for example reformatted text.
					        this.UpdateEditorValueWithConvertedSourceValue(this.SourceObjectValue);
					    }
                        _editorValueChanged = false;
					} 
				};
			}

			#endregion //TheEditor StateManagement Bindings
		}

		#endregion //Connect

		#region Disconnect

		/// <summary>
		/// Unhooks the bindings and proxies. After this _typeEditor is null, so the adapter cannot
		/// be connected again.
		/// </summary>
		internal void Disconnect()
		{
			// Flag the EditorValue and SourceObjectValue property changed
			// handlers to iognore property changes while the Disconnect method
			// is running due to the Binding.ClearAllBindings call we make.
			this._disconnectingBindings = true;

			#region Clear Bindings

			// Remove all bindings we created
			BindingOperations.ClearAllBindings(this);

			#endregion //Clear Bindings

			#region Clear Callbacks

			foreach(SourceObjectBindingProxy proxy in this.SourceObjectBindingProxys)
			{
				proxy.Dispose();
			}

			this._typeEditor.CommitValueCallback = null;
			this._typeEditor = null;
			this._propertyMultiValueConverter = null;

			#endregion //Clear Callbacks
		}

		#endregion //Disconnect

		#region PushValueToEditor

		/// <summary>
		/// Returns false rather than throwing if the editor rejects the value. With commitValue
		/// true it commits at once, if a commit callback exists.
		/// </summary>
		internal bool PushValueToEditor(object value, bool commitValue = false)
		{
			try
			{
				// Push the value into the EditorValueProperty
				this.EditorValue = value;
                if (commitValue && _typeEditor.CommitValueCallback != null)
                    _typeEditor.CommitValueCallback();
				return true;
			}
			catch (Exception)
			{
			}

			return false;
		}

		#endregion //PushValueToEditor

		#region PushValueToSource

		/// <summary>
		/// Read-only properties are refused and return false; exceptions are swallowed in the same
		/// way.
		/// </summary>
		internal bool PushValueToSource(object value)
		{
			if ( this._typeEditor.PropertyItemToEdit.IsReadOnly == false )
			{
				try
				{
					// Push the new value into the SourceObjectValueProperty
					this.SourceObjectValue = value;
					return true;
				}
				catch (System.Exception)
				{
				}
			}
			return false;
		}

		#endregion //PushValueToSource

		#endregion //Internal Methods

		#region Private Methods

		#region GetSourceObjectBindingForPropertyItem

		/// <summary>
		/// Builds the binding for one property item; for custom properties a proxy is created and
		/// tracked so Disconnect can dispose it.
		/// </summary>
		private Binding GetSourceObjectBindingForPropertyItem(PropertyGridPropertyItem propertyItem)
		{
			#region Basics

			Binding sourceObjectBinding = new Binding();

			#endregion //Basics

			#region TypeConverter Properties

			if (propertyItem.IsTypeConverterCustomProperty)
			{
				// For TypeConverter custom properties we use an intermediate binding target object because
				// TypeConverter properties can't participate in INotifyPropertyChanged based bindings (because
				// the TypeConverter methods don't support INotifyPropertyChanged)
				SourceObjectBindingProxy proxy = new SourceObjectBindingProxy(propertyItem);

				// Proxy construct Binding information
				sourceObjectBinding.Source = proxy;
				sourceObjectBinding.Path = new PropertyPath("Value");

				this.SourceObjectBindingProxys.Add(proxy);
			}

			#endregion //TypeConverter Properties
			#region Normal Properties
			else
			{
				// Normal properties just bind direct to the sourceObject
				sourceObjectBinding.Source = propertyItem.SourceObject;
				sourceObjectBinding.Path = propertyItem.PropertyPathForBinding;
			}

			#endregion //Normal Properties
			#region Optional Binding Info

			// Read-only properties
			sourceObjectBinding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

			// Propagate changes to the sourceObject immediately upon the SourceObjectValue property changing
			sourceObjectBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

			// We always validate that creation of the new sourceObject.PropertyValue based on the editors value is 
			// successful
			sourceObjectBinding.ValidatesOnDataErrors = true;
			// Without the filter below, binding errors would be swallowed silently and never
			// shown.
			sourceObjectBinding.ValidatesOnExceptions = true;

			// Set up an exception filter so that we can capture the Exception that causes the 
			// BindingExpression and store it locally so we can display it to the user in the property grid
			sourceObjectBinding.UpdateSourceExceptionFilter = OnSourceObjectValueBindingError;

			#endregion //Optional Binding Info

			// Return the constructed binding expression
			return sourceObjectBinding;
		}

		#endregion //GetSourceObjectBindingForPropertyItem

		#region Excpetion Handling

		// Capture the exception into the BindingAdapter._bindingException for later use
		private object OnSourceObjectValueBindingError(object sender, Exception ex)
		{
			// Returning null tells WPF to keep no validation error; the exception is kept so the
			// commit callback can report it.
			this._bindingException = ex;

			// Return null to effectively cause the exception to be eaten...
			return null;
		}

		#endregion //Exception Handling

		#region RevertEditorValueToSourceObjectValue

		// When we get an exception from the update of the source binding we ignore the
		// new value of the EditorValueProperty and revert back to the last value received 
		// on the SourceObjectValueProperty
		private void RevertEditorValueToSourceObjectValue()
		{
			// The source value is re-read so the editor goes back to the last good value;
			// _ignoreEditorValueChanged stops that re-read from counting as a new edit.
			if ( this._typeEditor.PropertyItemToEdit.IsMergeParent == false )
			{
				BindingExpression expression = BindingOperations.GetBindingExpression(this, SourceObjectValueProperty);
				if (expression != null)
				{
					// update the target from the existing source value
					this._ignoreEditorValueChanged = true;
					try
					{
						expression.UpdateTarget();
					}
					finally
					{
						this._ignoreEditorValueChanged = false;
					} 
				}
			}
			else
			{
				MultiBindingExpression expression = BindingOperations.GetMultiBindingExpression(this, SourceObjectValueProperty);
				if (expression != null)
				{
					// update the target from the existing source value
					this._ignoreEditorValueChanged = true;
                    try
                    {
                        // For merged properties only the first child's source is re-read.
                        expression.BindingExpressions[0].UpdateTarget();
                    }
					finally
					{
						this._ignoreEditorValueChanged = false;
					} 
				}

			}
		}

		#endregion //RevertEditorValueToSourceObjectValue

		#region UpdateEditorValueWithConvertedSourceValue

		/// <summary>
		/// Merged parents show null unless every child has the same value. For example, children 3,
		/// 3, 3 show 3; children 3, null show null.
		/// </summary>
		private void UpdateEditorValueWithConvertedSourceValue(object sourceValue, bool setIgnoreEditorValueChanged = true)
		{
            // The flag is always cleared in the finally block below, even when the caller passed
            // false.
            if (setIgnoreEditorValueChanged)
                _ignoreEditorValueChanged = true;

			// validate we haven't been disposed
			if(this._typeEditor == null)
				return;

			// Get a reference to the editors property item
			PropertyGridPropertyItem propertyItem = this._typeEditor.PropertyItemToEdit;

			// Handle Merge Properties
			if(propertyItem.IsMergeParent)
			{

				// For mergeParent properties inspect the source objects resultant
				// values to see if there is a single value for all properties,
				// if not then just use a null(nothing) value

				// Start by pulling out the first child's value		
				object sourceObjectValue = propertyItem.MergedChildren[0].GetPropertyValue();

				// Then iterate through all the other children's values.
				// If any of them are different from the first then just tell the
				// mergeParent we have a null(nothing) value
				bool useInvariantValue = false;
				// Value equality is tested with Equals, so boxed values such as two 3s count as
				// equal.
				for (int i = 1; i < propertyItem.MergedChildren.Count; ++i)
				{
					object value = propertyItem.MergedChildren[i].GetPropertyValue();
					if (value == null && value != sourceObjectValue)
					{
						useInvariantValue = true;
						break;
					}
					else if (value == null && sourceObjectValue != null)
					{
						useInvariantValue = true;
						break;
					}
					else if (value != null && !value.Equals(sourceObjectValue))
					{
						useInvariantValue = true;
						break;
					}
				}

				// Reset the sourceObjectValue if needed.
				if(useInvariantValue)
					sourceValue = null; 
			}

			try
			{ 
				object newValue = this._typeEditor.ConvertToEditorValue(sourceValue);
				this.EditorValue = newValue;
			}
			finally
			{
				this._ignoreEditorValueChanged = false;
			}
		}

		#endregion //UpdateEditorValueWithConvertedSourceValue

		#endregion //Private Methods
	}

	// For TypeConverter properties (CustomProperties and Events) we are working against (potentially)
	// a non-INotifyPropertyChanged supporting mechanismn (it all depends on the implementation of the
	// custom TypeConverter).

	// So for these special properties we use a source object binding *proxy* between the binding adapter
	// and the property descriptor. This class receives the updated value, writes it through the property
	// descriptor into the source object, and listens for value changes reported by the descriptor.

	internal class SourceObjectBindingProxy : DependencyObject, IDisposable
	{

		#region SourceObjectBindingProxy Dependency Property

		/// <summary>
		/// Stands in for a custom property, which has no change notification: writes to Value go
		/// through the descriptor, and descriptor changes are read back into Value.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
			"Value",
			typeof(object),
			typeof(SourceObjectBindingProxy),
			new PropertyMetadata(null, OnValuePropertyChanged)
		);

		private static void OnValuePropertyChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			SourceObjectBindingProxy proxy = o as SourceObjectBindingProxy;
			PropertyGridPropertyItem propertyItem = proxy._propertyItem;

			if (false == propertyItem.IsReadOnly)
			{
				// Suppresses OnSourceValueChanged so the descriptor's own change event does not
				// write Value during this write.
				proxy._settingSourceValue = true;
				try
				{
					propertyItem.PropertyDescriptor.SetValue(propertyItem.SourceObject, e.NewValue);
				}
				finally
				{
					proxy._settingSourceValue = false;
				}
			}
		}

		public object Value
		{
			get { return this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		#endregion //SourceObjectBindingProxy Dependency Property

		#region Member Vars

		private PropertyGridPropertyItem _propertyItem;
		private bool _settingSourceValue;

		#endregion //Member Vars

		#region Constructor

		internal SourceObjectBindingProxy(PropertyGridPropertyItem propertyItem)
		{
			CoreUtilities.ValidateNotNull(propertyItem, "propertyItem");

			this._propertyItem = propertyItem;

			// hookup our property changed notification
			PropertyDescriptor descriptor = propertyItem.PropertyDescriptor;
			// This subscription holds the proxy alive through the descriptor until Dispose removes
			// it.
			descriptor.AddValueChanged(propertyItem.SourceObject, OnSourceValueChanged);

			this.RefreshValue();
		}

		#endregion //Constructor

		#region Private/Internal Methods

		#region RefreshValue

		internal void RefreshValue()
		{
			PropertyGridPropertyItem propertyItem = this._propertyItem;

			// TypeConverter does not support INotifyPropertyChanged, so we need to manually
			// get the value from the sourceObjectVaue
			this.Value = propertyItem.PropertyDescriptor.GetValue(propertyItem.SourceObject);
		}
		#endregion //RefreshValue

		#region OnSourceValueChanged

		private void OnSourceValueChanged(object sender, EventArgs args)
		{
			if ( this._settingSourceValue == false )
			{
				PropertyGridPropertyItem propertyItem = this._propertyItem;

				// TypeConverter does not support INotifyPropertyChanged, so we need to manually
				// get the value from the sourceObjectVaue
				this.Value = propertyItem.PropertyDescriptor.GetValue(propertyItem.SourceObject);
			}
		}

		#endregion //OnSourceValueChanged

		#endregion //Private/Internal Methods

		#region IDisposable Members
		public void Dispose()
		{
			PropertyGridPropertyItem propertyItem = this._propertyItem;

			// remove our property changed notification
			PropertyDescriptor descriptor = propertyItem.PropertyDescriptor;
			descriptor.RemoveValueChanged(propertyItem.SourceObject, this.OnSourceValueChanged);
		}
		#endregion //IDisposable Members
	}
}
