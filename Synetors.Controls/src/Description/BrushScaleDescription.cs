/*
 * Describes a brush scale, a string array of brushes plus a property-updated event reference, and
 * registers it under "BrushScale". On the first registration for a context, EnsureMetadata also
 * registers the PropertyUpdatedEventArgs metadata that the @args entry names. Register then adds a
 * factory and the three-entry table, and the module class forwards to Register.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class BrushScaleDescription : Description
	{
		string[] _brushes;
		string _propertyUpdated;

		public BrushScaleDescription() {}

		public virtual string Type
		{
			get
			{
				return "BrushScale";
			}
		}

		[ClientName("brushes")]
		public string[] Brushes
		{
			get
			{
				return _brushes;
			}
			set
			{
				_brushes = value;
				MarkDirty("Brushes");
			}
		}

		/// <summary>
		/// Holds a string whose metadata entry is an EventRef descriptor, not a value type. It is
		/// backed by _propertyUpdated, while the dirty name and the metadata key are both
		/// PropertyUpdatedRef.
		/// </summary>
		[NativeProperty]
		[ClientName("propertyUpdatedRef")]
		public string PropertyUpdatedRef
		{
			get
			{
				return _propertyUpdated;
			}
			set
			{
				_propertyUpdated = value;
				MarkDirty("PropertyUpdatedRef");
			}
		}
	}

	public class BrushScaleDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// Runs only after MarkSeen, and only for a context that did not pass the HasMetadata
			// check above.
			PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Brushes is described as a BrushCollection of strings, which matches the string[]
			// property.
			metadata["Brushes"] = "BrushCollection:string";
			metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
			metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("BrushScale", () => { return new BrushScaleDescription(); });
			context.Register("BrushScale", _metadata);
		}
	}

	[SwiftExposedToObjC]
	[DontObfuscate]
	public class BrushScaleDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BrushScaleDescriptionMetadata.Register(context);
		}
	}
}
