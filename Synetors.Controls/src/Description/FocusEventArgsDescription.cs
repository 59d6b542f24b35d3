/*
 * Describes focus event arguments as two reference strings: one for the target and one for where
 * focus came from. Each setter stores the value and passes the property name to MarkDirty. The
 * metadata class fills a static dictionary with two DataRef entries on first use. It then
 * registers a constructor and the dictionary under "FocusEventArgs".
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FocusEventArgsDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FocusEventArgsDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FocusEventArgsDescription : Description
	{
		#region Fields
	
		/// <summary>
		/// Both fields hold references as strings, not the objects themselves. The metadata
		/// describes each one as a DataRef.
		/// </summary>
		private string _targetRef;
		private string _fromTargetRef;
		#endregion
		#region Type
		public virtual string Type
		{
			get { return "FocusEventArgs"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FocusEventArgsDescription
		/// </summary>
		public  FocusEventArgsDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("targetRef")]
		public String TargetRef
		{
			get { return this._targetRef; }
			set { this._targetRef= value; MarkDirty("TargetRef"); }
		}

		[ClientName("fromTargetRef")]
		public String FromTargetRef
		{
			get { return this._fromTargetRef; }
			set { this._fromTargetRef= value; MarkDirty("FromTargetRef"); }
		}
		#endregion
	}

	#region Description Metadata

	public class FocusEventArgsDescriptionMetadata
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
			// Inside the parentheses each entry names Target or FromTarget, without the Ref suffix
			// the property names carry.
			metadata["TargetRef"] = @"(w:Target,p:Target)DataRef";
			metadata["FromTargetRef"] = @"(w:FromTarget,p:FromTarget)DataRef";
		}

		/// <summary>
		/// This type has no base or dependent registrations. FocusEventArgs serves as both the Type
		/// string and the registration key.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FocusEventArgs", () => new FocusEventArgsDescription());
			context.Register("FocusEventArgs", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FocusEventArgsDescription
