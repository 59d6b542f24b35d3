/*
 * Describes the data context of a drawn chart item: item and label references, brushes and a
 * thickness, stored as plain values. Each setter stores the value and calls MarkDirty with the
 * property name. Two static fields carry the marshal-by-value flag and the "DataContext" alias for
 * this type.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataContextDescription : Description
	{
		public virtual string Type { get { return "DataContext"; } }

        public DataContextDescription()
        {
        }
		
		/// <summary>
		/// ItemRef, ItemLabelRef and LegendLabelRef are strings. The metadata types them as
		/// DataRef, with prefixed entries naming Item, ItemLabel and LegendLabel.
		/// </summary>
		string _itemRef;
		[ClientName("itemRef")]
		public string ItemRef
		{
			get
			{
				return this._itemRef;
			}
			set
			{
				this._itemRef = value;
				MarkDirty("ItemRef");
			}
		}
		
		/// <summary>
		/// ActualItemBrush, Outline and ItemBrush are kept as strings. The metadata marks all three
		/// as Brush.
		/// </summary>
		string _actualItemBrush;
		[ClientName("actualItemBrush")]
		public string ActualItemBrush
		{
			get
			{
				return this._actualItemBrush;
			}
			set
			{
				this._actualItemBrush = value;
				MarkDirty("ActualItemBrush");
			}
		}
		
		string _outline;
		[ClientName("outline")]
		public string Outline
		{
			get
			{
				return this._outline;
			}
			set
			{
				this._outline = value;
				MarkDirty("Outline");
			}
		}
		
		string _itemLabelRef;
		[ClientName("itemLabelRef")]
		public string ItemLabelRef
		{
			get
			{
				return this._itemLabelRef;
			}
			set
			{
				this._itemLabelRef = value;
				MarkDirty("ItemLabelRef");
			}
		}
		
		string _itemBrush;
		[ClientName("itemBrush")]
		public string ItemBrush
		{
			get
			{
				return this._itemBrush;
			}
			set
			{
				this._itemBrush = value;
				MarkDirty("ItemBrush");
			}
		}
		
		/// <summary>
		/// No range check. The value is 0 until set.
		/// </summary>
		double _thickness;
		[ClientName("thickness")]
		public double Thickness
		{
			get
			{
				return this._thickness;
			}
			set
			{
				this._thickness = value;
				MarkDirty("Thickness");
			}
		}
		
		string _legendLabelRef;
		[ClientName("legendLabelRef")]
		public string LegendLabelRef
		{
			get
			{
				return this._legendLabelRef;
			}
			set
			{
				this._legendLabelRef = value;
				MarkDirty("LegendLabelRef");
			}
		}
		/// <summary>
		/// Static and private, so it is the same for every instance. The metadata registers a
		/// "__marshalByValue" key as Boolean under this exact field name.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		/// <summary>
		/// The alias "DataContext" equals the string that Type returns.
		/// </summary>
		[DontObfuscate]
		private static string __marshalByValueAlias = "DataContext";
    }
}
