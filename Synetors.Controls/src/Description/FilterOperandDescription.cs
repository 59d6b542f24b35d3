/*
 * Describes one filter operand: an identifier, a display name, an icon, whether input is required,
 * an editor type name and a reference to the handler for its filter request. Each setter stores
 * the value and passes the property name to MarkDirty. FilterOperandDescriptionMetadata fills a
 * static dictionary lazily and registers the event args type named by FilterRequestedRef. It then
 * registers a constructor and the dictionary under "FilterOperand", which is also the marshalling
 * alias.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FilterOperandDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterOperandDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FilterOperandDescription : Description
	{
		#region Fields
	
		private String _iD;
		private String _displayName;
		private String _icon;
		private bool _isInputRequired;
		/// <summary>
		/// _editorType holds one of the five names in EditorType@names as a plain string.
		/// _filterRequested backs FilterRequestedRef, whose name differs from its field's.
		/// </summary>
		private string _editorType;
		private string _filterRequested;
		#endregion
		#region Type
		public virtual string Type
		{
			get { return "FilterOperand"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FilterOperandDescription
		/// </summary>
		public  FilterOperandDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("iD")]
		public String ID
			{
				get { return this._iD; }
				set { this._iD = value; MarkDirty("ID"); }
			}

		[ClientName("displayName")]
		public String DisplayName
			{
				get { return this._displayName; }
				set { this._displayName = value; MarkDirty("DisplayName"); }
			}

		[ClientName("icon")]
		public String Icon
		{
			get { return this._icon; }
			set { this._icon = value; MarkDirty("Icon"); }
		}

		[ClientName("isInputRequired")]
		public bool IsInputRequired
		{
			get { return this._isInputRequired; }
			set { this._isInputRequired = value; MarkDirty("IsInputRequired"); }
		}

		[ClientName("editorType")]
		public String EditorType
		{
			get { return this._editorType; }
			set { this._editorType = value; MarkDirty("EditorType"); }
		}
		
		/// <summary>
		/// Only this property carries NativeProperty. Its ClientName ends in Ref, while the third
		/// segment of its metadata entry is filterRequested.
		/// </summary>
		[NativeProperty]
		[ClientName("filterRequestedRef")]
		public string FilterRequestedRef
		{
			get { return this._filterRequested; }
			set { this._filterRequested = value; MarkDirty("FilterRequestedRef"); }
		}
		#endregion


		#region Marshalling
	
		[DontObfuscate]
		static bool __marshalByValue = true;

		[DontObfuscate]
		static string __marshalByValueAlias = "FilterOperand";
		#endregion

	}

	#region Description Metadata

	public class FilterOperandDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		/// <summary>
		/// The dictionary is marked seen before the event args type is registered. That way,
		/// registering this type also registers the args named in FilterRequestedRef@args, and a
		/// repeat call stops at the HasMetadata check.
		/// </summary>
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

				
			GridCustomFilterRequestedEventArgsDescriptionMetadata.Register(context);
		}
			
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Unlike FilterCellInfo's table, this one lists __marshalByValue itself, typed Boolean
			// to match the static field.
			metadata["__marshalByValue"] = "Boolean";
			metadata["ID"] = "String";
			metadata["DisplayName"] = "String";
			metadata["Icon"] = "String";
			metadata["IsInputRequired"] = "Boolean";
			metadata["EditorType"] = "ExportedType:string:EditorType";
			// The setter accepts any string; only this list names the five allowed editor types.
			metadata["EditorType@names"] = "Default;Text;Numeric;Date;Combo";
			metadata["FilterRequestedRef"] = "EventRef:GridCustomFilterRequestedEventHandler:filterRequested";
			metadata["FilterRequestedRef@args"] = "GridCustomFilterRequestedEventArgs";
		}

		/// <summary>
		/// No base Register call is made, since the class derives directly from Description. The
		/// constructor and dictionary are registered again on every call.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FilterOperand", () => new FilterOperandDescription());
			context.Register("FilterOperand", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FilterOperandDescription
