using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections;
using System.Reflection;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a class which describes a binding performed during retrieval of 
	/// child items in the case of hierarchical data binding.
	/// </summary>
	/// <seealso cref="P:Synetors.Controls.Charts.XamTreemap.ItemNodeBinders"/>
	/// <seealso cref="P:Synetors.Controls.Charts.XamTreemap.ItemsSource"/>
	[StyleTypedProperty( Property = "NodeStyle", StyleTargetType = typeof( TreemapNode ) )]
	[DesignTimeVisible(false)]
	public class NodeBinder : FrameworkElement
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="NodeBinder"/> .
		/// </summary>
		public NodeBinder()
		{
		}
		#endregion

		#region Properties
		#region TargetTypeName
		/// <summary>
		/// Dependency property for <see cref="TargetTypeName"/> .
		/// </summary>
		public static readonly DependencyProperty TargetTypeNameProperty =
			DependencyProperty.Register("TargetTypeName", typeof(string), typeof(NodeBinder), new PropertyMetadata(null, OnTargetTypeNameChanged));	

		/// <summary>
		/// Gets/Sets a string specifying the name of a type of data which the NodeBinder should be applied to.
		/// </summary>
		/// <seealso cref="TargetTypeNameProperty"/>
		public string TargetTypeName
		{
			get
			{
				return (string)GetValue( TargetTypeNameProperty );
			}
			set
			{
				SetValue( TargetTypeNameProperty, value );
			}
		}

		private static void OnTargetTypeNameChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( d as NodeBinder ).OnTargetTypeNameChanged( ( string )e.OldValue, ( string )e.NewValue );
		}

		/// <summary>
		/// Handles when the value of the TargetTypeName property changes.
		/// </summary>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		private void OnTargetTypeNameChanged( string oldValue, string newValue )
		{
			// Treemap stays null until a NodeBinderCollection assigns it. Until then a change is
			// only stored and triggers no rebinding.
			if ( this.Treemap != null )
			{
				this.Treemap.UpdateBindings( this);
			}
		}
		#endregion

		#region ValuePath
		/// <summary>
		/// Dependency property for <see cref="ValuePath"/> .
		/// </summary>
		public static readonly DependencyProperty ValuePathProperty =
			DependencyProperty.Register("ValuePath", typeof(string), typeof(NodeBinder), new PropertyMetadata(null, OnValuePathChanged));	

		/// <summary>
		/// Gets/Sets the property path required to find the value of the item for the treemap node created.
		/// </summary>
		/// <seealso cref="ValuePathProperty"/>
		public string ValuePath
		{
			get
			{
				return (string)GetValue( ValuePathProperty );
			}
			set
			{
				SetValue( ValuePathProperty, value );
			}
		}

		private static void OnValuePathChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( d as NodeBinder ).OnValuePathChanged( ( string )e.OldValue, ( string )e.NewValue );
		}

		/// <summary>
		/// Handles when the value of the ValuePath property changes.
		/// </summary>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		private void OnValuePathChanged( string oldValue, string newValue )
		{
			if ( this.Treemap != null )
			{
                this.Treemap.UpdateBindings( this );
			}
		}
		#endregion

		#region TextPath
		/// <summary>
		/// Dependency property for <see cref="TextPath"/> .
		/// </summary>
		public static readonly DependencyProperty TextPathProperty =
			DependencyProperty.Register("TextPath", typeof(string), typeof(NodeBinder), new PropertyMetadata(null, OnTextPathChanged));	

		/// <summary>
		/// Gets/Sets the property path required to find the text will displayed in the treemap node created.
		/// </summary>
		/// <seealso cref="TextPathProperty"/>
		public string TextPath
		{
			get
			{
				return (string)GetValue( TextPathProperty );
			}
			set
			{
				SetValue( TextPathProperty, value );
			}
		}

		private static void OnTextPathChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( d as NodeBinder ).OnTextPathChanged( ( string )e.OldValue, ( string )e.NewValue );
		}

		/// <summary>
		/// Handles when the value of the TextPath property changes.
		/// </summary>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		private void OnTextPathChanged( string oldValue, string newValue )
		{
			if ( this.Treemap != null )
			{
                this.Treemap.UpdateBindings( this );
			}
		}
		#endregion

		#region ItemsSourcePath
		/// <summary>
		/// Dependency property for <see cref="ItemsSourcePath"/> .
		/// </summary>
		public static readonly DependencyProperty ItemsSourcePathProperty =
			DependencyProperty.Register("ItemsSourcePath", typeof(string), typeof(NodeBinder), new PropertyMetadata(null, OnItemsSourcePathChanged));	

		/// <summary>
		/// Gets/Sets the property path required to find the child list of a node.
		/// </summary>
		/// <seealso cref="ItemsSourcePathProperty"/>
		public string ItemsSourcePath
		{
			get
			{
				return (string)GetValue( ItemsSourcePathProperty );
			}
			set
			{
				SetValue( ItemsSourcePathProperty, value );
			}
		}

		private static void OnItemsSourcePathChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( d as NodeBinder ).OnItemsSourcePathChanged( ( string )e.OldValue, ( string )e.NewValue );
		}

		/// <summary>
		/// Handles when the value of the ItemsSourcePath property changes.
		/// </summary>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		private void OnItemsSourcePathChanged( string oldValue, string newValue )
		{
			if ( this.Treemap != null )
			{
                this.Treemap.UpdateBindings( this );
			}
		}
		#endregion

		#region NodeStyle
		/// <summary>
		/// Dependency property for <see cref="NodeStyle"/> .
		/// </summary>
		public static readonly DependencyProperty NodeStyleProperty =
			DependencyProperty.Register("NodeStyle", typeof(Style), typeof(NodeBinder), new PropertyMetadata(null, OnNodeStyleChanged));	

		/// <summary>
		/// Gets/Sets the style to apply to the treemap node created.
		/// </summary>
		/// <seealso cref="NodeStyleProperty"/>
		public Style NodeStyle
		{
			get
			{
				return (Style)GetValue( NodeStyleProperty );
			}
			set
			{
				SetValue( NodeStyleProperty, value );
			}
		}

		private static void OnNodeStyleChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( d as NodeBinder ).OnNodeStyleChanged( ( Style )e.OldValue, ( Style )e.NewValue );
		}

		/// <summary>
		/// Handles when the value of the NodeStyle property changes.
		/// </summary>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		private void OnNodeStyleChanged( Style oldValue, Style newValue )
		{
			if ( this.Treemap != null )
			{
                this.Treemap.UpdateBindings( this );
			}
		}
		#endregion

		#region Treemap
		/// <summary>
		/// Assigned by NodeBinderCollection on insert and when the collection's Treemap changes.
		/// </summary>
		private XamTreemap _treemap;
		internal XamTreemap Treemap
		{
			get { return _treemap; }
			set { _treemap = value; }
		}
		#endregion
		#endregion

		#region Methods
		#region RetrieveItemsSource
		/// <summary>
		/// Returns null when the instance, ItemsSourcePath or the property value is null. Only a
		/// null path skips the lookup, so an empty path reaches RetrieveObject and throws there.
		/// </summary>
		internal IEnumerable RetrieveItemsSource(object instance)
		{
			if ( instance == null || this.ItemsSourcePath == null )
			{
				return null;
			}
			object value = RetrieveObject( instance, this.ItemsSourcePath );
			if ( value == null )
			{
				return null;
			}
			// A string is IEnumerable, so a string-valued property passes this check and
			// enumerates as characters.
			IEnumerable enumerableValue = value as IEnumerable;
			if ( enumerableValue == null )
			{
				string errorMessage = string.Format( SR.GetString("NonIEnumerableValue"), this.ItemsSourcePath, instance.GetType().Name );
				throw new ArgumentException( errorMessage );
			}
			return enumerableValue;
		}
		#endregion

		#region RetrieveText
		/// <summary>
		/// Returns null for a null instance, an empty or null TextPath, or a null property value.
		/// Any other value is turned into text with ToString.
		/// </summary>
		internal string RetrieveText(object instance)
		{
			if ( instance == null || string.IsNullOrEmpty( this.TextPath ) )
			{
				return null;
			}
			object value = RetrieveObject( instance, this.TextPath );
			if ( value == null )
			{
				return null;
			}
			string text = value.ToString();
			return text;
		}
		#endregion

		#region RetrieveValue
		/// <summary>
		/// NaN means "no value". It is returned for a null instance, an empty or null ValuePath,
		/// and a property value that is null or not IConvertible.
		/// </summary>
		internal double RetrieveValue(object instance)
		{
			if ( instance == null || string.IsNullOrEmpty( this.ValuePath ) )
			{
				return double.NaN;
			}
			object propertyValue = RetrieveObject( instance, this.ValuePath );
			if ( propertyValue is double )
			{
				return (double)propertyValue;
			}
			else if ( propertyValue is int )
			{
				return (int)propertyValue;
			}
			else if ( propertyValue is IConvertible )
			{
				// Strings are parsed with the current culture. A failed conversion, such as the
				// string "abc", is rethrown as an ArgumentException naming the path and the type.
				try
				{
					double value = System.Convert.ToDouble( propertyValue );
					return value;
				}
				catch
				{
					string errorMessage = string.Format( SR.GetString("NonNumericValue"), this.ValuePath, instance.GetType().Name );
					throw new ArgumentException( errorMessage );
				}
			}
			else
			{
				return double.NaN;
			}
		}
		#endregion

		#region RetrieveObject
		/// <summary>
		/// Looks up a single public property on the instance's runtime type by exact,
		/// case-sensitive name. A dotted path like "A.B" is not followed and throws here.
		/// </summary>
		private static object RetrieveObject( object instance, string valuePath )
		{
			Type type = instance.GetType();
			PropertyInfo property = type.GetProperty( valuePath );
			if ( property == null )
			{
				string errorMessage = string.Format( SR.GetString("PropertyDoesNotExist"), valuePath, type.Name );
				throw new ArgumentException( errorMessage );
			}
			// An exception thrown inside the getter comes out wrapped in a
			// TargetInvocationException.
			object value = property.GetValue( instance, null );
			return value;
		}
		#endregion
		#endregion
	}
}
