/*
 * Registers metadata for the abstract OffsettableWeekExpression. It adds no entries of its own and
 * only copies the wrapper expression entries. No constructor is registered, since the abstract
 * class cannot be instantiated.
 */
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class OffsettableWeekExpressionDescriptionMetadata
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
			WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
		}
		
		public static void Register(TypeDescriptionContext context)
		{
			// The base type is registered before this type's dictionary is built and registered.
			WrapperExpressionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("OffsettableWeekExpression", _metadata);
		}
	}
}
