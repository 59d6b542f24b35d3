/*
 * Describes one pivot grid column by its field name, the dimensions that produce it and the value
 * it shows. Each setter stores its argument and calls MarkDirty with the property name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Services;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	[DontHide]
	[DontObfuscate]
	public class WebPivotGridColumnDescription : Description
	{
		/// <exclude/>
		public virtual string Type { get { return "WebPivotGridColumn"; } }

		/// <exclude/>
		public WebPivotGridColumnDescription() { }

		/// <exclude/>
		private string _field;

		/// <exclude/>
		[ClientName("field")]
		public string Field 
		{ 
			get { return _field; } 
			set { _field = value; MarkDirty("Field"); } 
		}


		/// <summary>
		/// Only assigning a new array reaches this setter; writing into an element of the current
		/// array does not call MarkDirty.
		/// </summary>
		private WebPivotDimensionDescription[] _dimensions;

		/// <exclude/>
		[ClientName("dimensions")]
		public WebPivotDimensionDescription[] Dimensions 
		{ 
			get { return _dimensions; } 
			set { _dimensions = value; MarkDirty("Dimensions"); } 
		}


		private WebPivotValueDescription _value;

		/// <exclude/>
		[ClientName("value")]
		public WebPivotValueDescription Value 
		{ 
			get { return _value; } 
			set { _value = value; MarkDirty("Value"); } 
		}

	}
}
