/*
 * Registers OnPopupEventArgs with an empty metadata dictionary, because FillMetadata adds nothing.
 * The dictionary is still created on first use and kept static, and Register records a constructor
 * that returns a new OnPopupEventArgsDescription.
 */
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class OnPopupEventArgsDescriptionMetadata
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
		}
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}

		public static void Register(TypeDescriptionContext context)
		{
			
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OnPopupEventArgs", () =>
            {
                return new OnPopupEventArgsDescription();
            });
			// Safe only after EnsureMetadata, which assigns _metadata on the first call.
			context.Register("OnPopupEventArgs", _metadata);
		}
	}
}
