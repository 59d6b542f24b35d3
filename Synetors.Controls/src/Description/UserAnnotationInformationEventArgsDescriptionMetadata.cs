/*
 * Registers UserAnnotationInformationEventArgs, whose single entry types AnnotationInfo as the
 * exported UserAnnotationInformation type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class UserAnnotationInformationEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			// Registered here because the AnnotationInfo entry refers to that type. It runs only
			// the first time a context sees this map.
			UserAnnotationInformationDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["AnnotationInfo"] = "ExportedType:UserAnnotationInformation";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("UserAnnotationInformationEventArgs", () => { return new UserAnnotationInformationEventArgsDescription(); });
			context.Register("UserAnnotationInformationEventArgs", _metadata);
		}
	}
}
