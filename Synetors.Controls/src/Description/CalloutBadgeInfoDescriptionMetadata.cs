/*
 * Builds a static table mapping each CalloutBadgeInfo property to a type tag, then Register adds
 * it and a CalloutBadgeInfoDescription constructor to a TypeDescriptionContext under
 * "CalloutBadgeInfo".
 */
namespace Synetors.Controls.Description {
	using Synetors.Controls;
	using System.Collections.Generic;
	public class CalloutBadgeInfoDescriptionMetadata {
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// The table is built on first use and shared by all contexts; each context is marked as
		/// having seen it only once.
		/// </summary>
		private static void EnsureMetadata( TypeDescriptionContext context ) {
			if ( _metadata == null ) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if ( !context.HasMetadata(_metadata) ) {
				context.MarkSeen(_metadata);
			}
		}
		/// <summary>
		/// Keys match the description's property names.
		/// </summary>
		internal static void FillMetadata( Dictionary<string, string> metadata ) {
			metadata[@"BadgeThickness"] = @"Number:double";
			metadata[@"BadgeWidth"] = @"Number:double";
			metadata[@"BadgeHeight"] = @"Number:double";
			metadata[@"BadgeVisible"] = @"Boolean";
			metadata[@"BadgeGap"] = @"Number:double";
			metadata[@"BadgeCorner"] = @"Number:double";
			metadata[@"BadgeImage"] = @"String";
		}
		public static void Register( TypeDescriptionContext context ) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor(@"CalloutBadgeInfo", () => new CalloutBadgeInfoDescription());
			context.Register(@"CalloutBadgeInfo", _metadata);
		}
	}
}
