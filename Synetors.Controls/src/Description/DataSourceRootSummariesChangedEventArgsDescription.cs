/*
 * Describes the root-summaries-changed event args as a property-less type named
 * DataSourceRootSummariesChangedEventArgs and registers it with the context. A single static
 * dictionary is created on first use and left empty. Each Register call hands it and a
 * new-description factory to the context.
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
	// DataSourceRootSummariesChangedEventArgsDescription

	[DontObfuscate]
	[DontHide]
	public class DataSourceRootSummariesChangedEventArgsDescription : Description {
		public virtual string Type {
			get { return "DataSourceRootSummariesChangedEventArgs"; }
		}
	}

	public class DataSourceRootSummariesChangedEventArgsDescriptionMetadata {
		static DataSourceRootSummariesChangedEventArgsDescriptionMetadata() {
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
		/// <summary>
		/// Leaves the dictionary empty, because the class exposes no properties other than its type
		/// name.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata) {
		}
		/// <summary>
		/// The factory and metadata are registered even if EnsureMetadata returned early for this
		/// context.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceRootSummariesChangedEventArgs", delegate() { return new DataSourceRootSummariesChangedEventArgsDescription(); });
			context.Register("DataSourceRootSummariesChangedEventArgs", _metadata);
		}
	}
}
