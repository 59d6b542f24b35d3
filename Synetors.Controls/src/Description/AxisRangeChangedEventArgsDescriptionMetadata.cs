/*
 * Pairs a mutable description of an axis range change, four doubles for the old and new minimum
 * and maximum, with metadata that registers that shape under "AxisRangeChangedEventArgs". Register
 * fills the static dictionary once and marks it seen on the context. It then registers a factory
 * that creates a fresh description, plus the four-entry table, under the same name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class AxisRangeChangedEventArgsDescription : Description
	{
		double _oldMinimumValue;
		double _minimumValue;
		double _oldMaximumValue;
		double _maximumValue;

		public AxisRangeChangedEventArgsDescription() {}

		public virtual string Type
		{
			get
			{
				return "AxisRangeChangedEventArgs";
			}
		}

		[ClientName("oldMinimumValue")]
		public double OldMinimumValue
		{
			get
			{
				return _oldMinimumValue;
			}
			set
			{
				// Each setter stores the value and then passes its property name to MarkDirty.
				// That name matches the metadata key, for example OldMinimumValue.
				_oldMinimumValue = value;
				MarkDirty("OldMinimumValue");
			}
		}

		[ClientName("minimumValue")]
		public double MinimumValue
		{
			get
			{
				return _minimumValue;
			}
			set
			{
				_minimumValue = value;
				MarkDirty("MinimumValue");
			}
		}

		[ClientName("oldMaximumValue")]
		public double OldMaximumValue
		{
			get
			{
				return _oldMaximumValue;
			}
			set
			{
				_oldMaximumValue = value;
				MarkDirty("OldMaximumValue");
			}
		}

		[ClientName("maximumValue")]
		public double MaximumValue
		{
			get
			{
				return _maximumValue;
			}
			set
			{
				_maximumValue = value;
				MarkDirty("MaximumValue");
			}
		}
	}

	public class AxisRangeChangedEventArgsDescriptionMetadata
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
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["OldMinimumValue"] = "Number:double";
			metadata["MinimumValue"] = "Number:double";
			metadata["OldMaximumValue"] = "Number:double";
			metadata["MaximumValue"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory is keyed by the same string that the Type property returns, so a
			// constructed description and its metadata agree on the type name.
			context.RegisterDescriptionConstructor("AxisRangeChangedEventArgs", () => { return new AxisRangeChangedEventArgsDescription(); });
			context.Register("AxisRangeChangedEventArgs", _metadata);
		}
	}
}
