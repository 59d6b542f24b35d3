/*
 * Abstract base description for color scales. Type is virtual, so a subclass can report its own
 * name in place of "ColorScale". The only property carries the PropertyUpdatedRef name.
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract class ColorScaleDescription : Description
    {
		private string _propertyUpdated;
		public virtual string Type
		{
			get
			{
				return "ColorScale";
			}
		}
		public ColorScaleDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'PropertyUpdated'
		/// </summary>
		[NativeProperty()]
		[ClientName("propertyUpdatedRef")]
		public string PropertyUpdatedRef
		{
			get
			{
				return _propertyUpdated;
			}
			set
			{
				_propertyUpdated = value;
				// The dirty key is the property name "PropertyUpdatedRef", not the backing field's
				// name, matching the key used in the metadata.
				MarkDirty("PropertyUpdatedRef");
			}
		}
    }
}
