/*
 * Defines the serializable description of a numeric radius axis and registers it with a
 * TypeDescriptionContext under "NumericRadiusAxis". The description adds two double scale settings
 * to the numeric axis base. Each setter stores the value and marks the property dirty by its C#
 * name. The metadata class lazily builds one shared map on top of the base axis entries. The
 * module's Register is the entry point and forwards to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Shared.Serialization;
using Synetors.DragDrop;

namespace Synetors.Controls.Description
{
	[DontHideAttribute]

	[DontObfuscateAttribute]
	public class NumericRadiusAxisDescription : NumericAxisBaseDescription
	{

		public override string Type
		{
			get {

				return "NumericRadiusAxis";
			}
		}

		#region Properties


		/// <summary>
		/// Both scales default to 0.0. The setters accept any double, including negative values or
		/// NaN, because they perform no checks.
		/// </summary>
		private double _radiusExtentScale;
		[ClientName("radiusExtentScale")]
		public double RadiusExtentScale
		{
			get
			{
				return _radiusExtentScale;
			}
			set
			{
				this._radiusExtentScale = value;
				this.MarkDirty("RadiusExtentScale");
			}
		}



		private double _innerRadiusExtentScale;
		[ClientName("innerRadiusExtentScale")]
		public double InnerRadiusExtentScale
		{
			get
			{
				return _innerRadiusExtentScale;
			}
			set
			{
				this._innerRadiusExtentScale = value;
				this.MarkDirty("InnerRadiusExtentScale");
			}
		}

		#endregion Properties

	};

}

namespace Synetors.Controls.Description
{
    public class NumericRadiusAxisDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// The map is filled once while null. The context is then marked as having seen it, unless
		/// it already has.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata) == true)
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			NumericAxisBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["RadiusExtentScale"] = "Number:double";
			metadata["InnerRadiusExtentScale"] = "Number:double";
        }

		/// <summary>
		/// Registers the base axis first, then ensures the map is built. The factory and map are
		/// then stored under the key that Type returns.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			NumericAxisBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("NumericRadiusAxis", () => new NumericRadiusAxisDescription());
			context.Register("NumericRadiusAxis", _metadata);
		}
	}
}

namespace Synetors.Controls.Description
{
    using System;
    using Synetors.Controls;

	[DontObfuscateAttribute]
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	public class NumericRadiusAxisDescriptionModule
	{

        public static void Register(TypeDescriptionContext context)
        {
			NumericRadiusAxisDescriptionMetadata.Register(context);

        }
    }
}
