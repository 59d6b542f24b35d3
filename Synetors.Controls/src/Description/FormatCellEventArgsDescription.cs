/*
 * Describes cell formatting event arguments: a row index, references to the item and the value,
 * the text, and two flags for summary and group cells. Each setter stores its value and passes the
 * property name to MarkDirty. The metadata class fills a static dictionary on first use,
 * describing the row as Number:int and the two references as DataRef. It then registers a
 * constructor and the dictionary under "FormatCellEventArgs".
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FormatCellEventArgsDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FormatCellEventArgsDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FormatCellEventArgsDescription : Description
	{
		#region Fields
	
		/// <summary>
		/// Row starts at 0 and is not range checked. ItemRef and ValueRef hold references as
		/// strings rather than the item and value themselves.
		/// </summary>
		private int _row;
		private string _itemRef;
		private string _valueRef;
		private System.String _text;
		/// <summary>
		/// IsSummary and IsGroup are independent flags, and nothing here stops both from being
		/// true.
		/// </summary>
		private bool _isSummary;
		private bool _isGroup;
		#endregion
		#region Type
		public virtual string Type
		{
			get { return "FormatCellEventArgs"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FormatCellEventArgsDescription
		/// </summary>
		public  FormatCellEventArgsDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("row")]
		public int Row
		{
			get { return this._row; }
			// Assigning Row its current value still calls MarkDirty, because no comparison is
			// made.
			set{ this._row = value; MarkDirty("Row"); }
		}
		[ClientName("itemRef")]
		public string ItemRef
		{
			get { return this._itemRef; }
			set{ this._itemRef = value; MarkDirty("ItemRef"); }
		}
		[ClientName("valueRef")]
		public string ValueRef
		{
			get { return this._valueRef; }
			set { this._valueRef = value; MarkDirty("ValueRef"); }
		}

		[ClientName("text")]
		public System.String Text
		{
			get { return this._text; }
			set { this._text = value; MarkDirty("Text"); }
		}

		[ClientName("isSummary")]
		public bool IsSummary
		{
			get { return this._isSummary; }
			set { this._isSummary = value; MarkDirty("IsSummary"); }
		}

		[ClientName("isGroup")]
		public bool IsGroup
		{
			get { return this._isGroup; }
			set { this._isGroup = value; MarkDirty("IsGroup"); }
		}
		#endregion
	}

	#region Description Metadata

	public class FormatCellEventArgsDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}
			
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Row"] = @"Number:int";
			// Inside the parentheses the entries name Item and Value, where the property names
			// carry the Ref suffix.
			metadata["ItemRef"] = @"(w:Item,p:Item)DataRef";
			metadata["ValueRef"] = @"(w:Value,p:Value)DataRef";
			metadata["Text"] = "String";
			metadata["IsSummary"] = "Boolean";
			metadata["IsGroup"] = "Boolean";
		}

		/// <summary>
		/// This type has no base or dependent registrations. Constructor and dictionary
		/// registration repeat on every call.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FormatCellEventArgs", () => new FormatCellEventArgsDescription());
			context.Register("FormatCellEventArgs", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FormatCellEventArgsDescription
