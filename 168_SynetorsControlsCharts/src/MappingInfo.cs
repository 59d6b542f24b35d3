/*
 * Records one value that a mapper wrote to an element: the target element, the reflected property,
 * the earlier and new values, and the mapper responsible. Reset restores OldValue through
 * PropInfo.
 */
using System.Windows;


namespace Synetors.Controls.Charts
{
	internal class MappingInfo
	{
		#region Properties

		private FrameworkElement _targetElement;
		internal FrameworkElement TargetElement
		{
			get { return _targetElement; }
			set { _targetElement = value; }
		}
		private System.Reflection.PropertyInfo _propInfo;
		internal System.Reflection.PropertyInfo PropInfo
		{
			get { return _propInfo; }
			set { _propInfo = value; }
		}
		private object _oldValue;
		internal object OldValue
		{
			get { return _oldValue; }
			set { _oldValue = value; }
		}
		private object _value;
		internal object Value
		{
			get { return _value; }
			set { _value = value; }
		}
		private ValueMapper _mapper;
		internal ValueMapper Mapper
		{
			get { return _mapper; }
			set { _mapper = value; }
		}

		#endregion // Properties

		#region Methods

		internal void Reset()
		{
			// The null index argument sets a non-indexed property, and both TargetElement and
			// PropInfo must already be set.
			PropInfo.SetValue(TargetElement, OldValue, null);
		}

		#endregion // Methods
	}
}
