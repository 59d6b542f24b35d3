/*
 * Describes the row-expansion-changed event args as a type with no properties and registers it
 * under DataSourceRowExpansionChangedEventArgs. The static dictionary is made once, filled with
 * nothing, and shared by later calls. Register passes it to the context together with a delegate
 * that creates a fresh description.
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
	// DataSourceRowExpansionChangedEventArgsDescription

	[DontObfuscate]
	[DontHide]
	public class DataSourceRowExpansionChangedEventArgsDescription : Description {
		public virtual string Type {
			get { return "DataSourceRowExpansionChangedEventArgs"; }
		}
	}

	public class DataSourceRowExpansionChangedEventArgsDescriptionMetadata {
		static DataSourceRowExpansionChangedEventArgsDescriptionMetadata() {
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
		/// No entries are added, since the class carries only its Type name.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata) {
		}
		/// <summary>
		/// After EnsureMetadata, whether or not it returned early, the constructor and empty
		/// metadata are registered again.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceRowExpansionChangedEventArgs", delegate() { return new DataSourceRowExpansionChangedEventArgsDescription(); });
			context.Register("DataSourceRowExpansionChangedEventArgs", _metadata);
		}
	}
}
