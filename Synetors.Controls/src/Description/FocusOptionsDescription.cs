/*
 * Describes focus options with a single PreventScroll flag. The setter stores the value and passes
 * the property name to MarkDirty. The metadata class fills a static dictionary once. It then
 * registers a constructor and the dictionary under "FocusOptions", which is also the marshalling
 * alias.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FocusOptionsDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FocusOptionsDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FocusOptionsDescription : Description
	{
		#region Fields
	
		/// <summary>
		/// Like any bool field, this starts as false until PreventScroll is set.
		/// </summary>
		private bool _preventScroll;
		#endregion
		#region Type
		public virtual string Type
		{
			get { return "FocusOptions"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FocusOptionsDescription
		/// </summary>
		public  FocusOptionsDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("preventScroll")]
		public bool PreventScroll
			{
				get { return this._preventScroll; }
				set { this._preventScroll = value; MarkDirty("PreventScroll"); }
			}
		#endregion


		#region Marshalling
	
		[DontObfuscate]
		static bool __marshalByValue = true;

		[DontObfuscate]
		static string __marshalByValueAlias = "FocusOptions";
		#endregion

	}

	#region Description Metadata

	public class FocusOptionsDescriptionMetadata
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
			// Besides PreventScroll, the table holds three keys that begin with double
			// underscores. Only __marshalByValue matches a static field in the class; the other
			// two appear only in this table.
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["PreventScroll"] = "Boolean";
		}

		/// <summary>
		/// The constructor and dictionary are registered on every call, even after EnsureMetadata
		/// has returned early.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FocusOptions", () => new FocusOptionsDescription());
			context.Register("FocusOptions", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FocusOptionsDescription
