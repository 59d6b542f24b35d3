/*
 * Describes ChartGroupDescription as a variant of the chart sort description: the description
 * class keeps the sort description's behaviour but reports its own type name, and its metadata
 * builds on the sort metadata. Register first registers the sort description. It then fills this
 * type's dictionary with the sort entries plus a Boolean "__marshalByValue" entry, and registers
 * the constructor and the dictionary under "ChartGroupDescription".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// ChartGroupDescriptionDescription

	[DontObfuscate]
	[DontHide]
	public class ChartGroupDescriptionDescription : ChartSortDescriptionDescription {
		public override string Type {
			get { return "ChartGroupDescription"; }
		}
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ChartGroupDescription";
	}

	public class ChartGroupDescriptionDescriptionMetadata {
		static ChartGroupDescriptionDescriptionMetadata() {
		}
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) {
				return;
			}
			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			// The base entries are copied first, so any key added after this line with the same
			// name replaces the inherited one.
			ChartSortDescriptionDescriptionMetadata.FillMetadata(metadata);
			metadata["__marshalByValue"] = "Boolean";
		}
		public static void Register(TypeDescriptionContext context) {
			ChartSortDescriptionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartGroupDescription", delegate() { return new ChartGroupDescriptionDescription(); });
			context.Register("ChartGroupDescription", _metadata);
		}
	}
}
