/*
 * Registers event argument metadata through a chain of dependencies. EnsureMetadata calls the
 * detail type's Register, whose own EnsureMetadata registers the pivot configuration first. So on
 * a fresh context the configuration, then the detail, then these arguments are registered, in that
 * order.
 */
using System.Collections.Generic;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	
	public class WebPivotConfigurationChangeEventArgsDescriptionMetadata
	{
		
		static WebPivotConfigurationChangeEventArgsDescriptionMetadata()
		{
		}
		static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if ( context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
			WebPivotConfigurationChangeDetailDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Unlike the detail type, only a qualified name and the Detail property entry are recorded
		/// here.
		/// </summary>
		internal static void FillMetadata(Dictionary<string,string> metadata)
		{
			
			metadata["__qualifiedNameTS"] = "String:PivotConfigurationChangeEventArgs";
			metadata["Detail"] = "ExportedType:WebPivotConfigurationChangeDetail";
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebPivotConfigurationChangeEventArgs", delegate { return new WebPivotConfigurationChangeEventArgsDescription(); });
			context.Register("WebPivotConfigurationChangeEventArgs", _metadata);
		}
	}
}
