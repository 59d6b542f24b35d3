/*
 * Describes the properties-requested-changed event args as a type with no properties beyond its
 * name, and registers it under DataSourcePropertiesRequestedChangedEventArgs. The metadata
 * dictionary is created once and stays empty. Register still passes it to the context, together
 * with a factory that builds a new description.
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
	// DataSourcePropertiesRequestedChangedEventArgsDescription

	[DontObfuscate]
	[DontHide]
	public class DataSourcePropertiesRequestedChangedEventArgsDescription : Description {
		public virtual string Type {
			get { return "DataSourcePropertiesRequestedChangedEventArgs"; }
		}
	}

	public class DataSourcePropertiesRequestedChangedEventArgsDescriptionMetadata {
		static DataSourcePropertiesRequestedChangedEventArgsDescriptionMetadata() {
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
		/// Adds no entries, matching the class, which declares nothing but Type.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata) {
		}
		/// <summary>
		/// Registration goes on past EnsureMetadata even when that returned early. The constructor
		/// and metadata therefore reach the context on every call.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourcePropertiesRequestedChangedEventArgs", delegate() { return new DataSourcePropertiesRequestedChangedEventArgsDescription(); });
			context.Register("DataSourcePropertiesRequestedChangedEventArgs", _metadata);
		}
	}
}
