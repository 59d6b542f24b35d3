/*
 * Describes event arguments that carry a property name and an errors text as two strings. Each
 * setter stores the value and passes the property name to MarkDirty. The metadata class fills a
 * static dictionary with two String entries on first use. It then registers a constructor and the
 * dictionary under "FilterStringErrorsParsingEventArgs".
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FilterStringErrorsParsingEventArgsDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterStringErrorsParsingEventArgsDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FilterStringErrorsParsingEventArgsDescription : Description
	{
		#region Fields
	
		private String _propertyName;
		/// <summary>
		/// Errors is a single string rather than a list, so all error text arrives in one value.
		/// </summary>
		private String _errors;
		#endregion
		#region Type
		public virtual string Type
		{
			get { return "FilterStringErrorsParsingEventArgs"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FilterStringErrorsParsingEventArgsDescription
		/// </summary>
		public  FilterStringErrorsParsingEventArgsDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("propertyName")]
		public String PropertyName
			{
				get { return this._propertyName; }
				set { this._propertyName = value; MarkDirty("PropertyName"); }
			}

		[ClientName("errors")]
		public String Errors
			{
				get { return this._errors; }
				set { this._errors = value; MarkDirty("Errors"); }
			}
		#endregion
	}

	#region Description Metadata

	public class FilterStringErrorsParsingEventArgsDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		/// <summary>
		/// The dictionary is built once and reused on later calls. If the context has already seen
		/// it, the method returns before MarkSeen.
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

		}
			
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["PropertyName"] = "String";
			metadata["Errors"] = "String";
		}

		/// <summary>
		/// This type has no base or dependent registrations. The constructor and the two-key
		/// dictionary are registered on every call.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FilterStringErrorsParsingEventArgs", () => new FilterStringErrorsParsingEventArgsDescription());
			context.Register("FilterStringErrorsParsingEventArgs", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FilterStringErrorsParsingEventArgsDescription
