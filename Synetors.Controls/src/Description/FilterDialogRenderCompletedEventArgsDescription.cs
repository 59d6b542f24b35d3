/*
 * Describes render-completed event arguments for the filter dialog as a type with no properties of
 * its own. The metadata class creates an empty static dictionary on first use and marks it seen in
 * the context. It then registers a constructor and that empty dictionary under
 * "FilterDialogRenderCompletedEventArgs".
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FilterDialogRenderCompletedEventArgsDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterDialogRenderCompletedEventArgsDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FilterDialogRenderCompletedEventArgsDescription : Description
	{
		#region Type
		/// <summary>
		/// This property is virtual rather than override because the base is Description. The
		/// string must match the key Register uses.
		/// </summary>
		public virtual string Type
		{
			get { return "FilterDialogRenderCompletedEventArgs"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FilterDialogRenderCompletedEventArgsDescription
		/// </summary>
		public  FilterDialogRenderCompletedEventArgsDescription()
		{
		}
		#endregion

	}

	#region Description Metadata

	public class FilterDialogRenderCompletedEventArgsDescriptionMetadata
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
			
		/// <summary>
		/// Adds no keys, so the registered dictionary stays empty and inherits no base metadata.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FilterDialogRenderCompletedEventArgs", () => new FilterDialogRenderCompletedEventArgsDescription());
			context.Register("FilterDialogRenderCompletedEventArgs", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FilterDialogRenderCompletedEventArgsDescription
