using System.Collections.Generic;
using Synetors.Protocols;
using Synetors.Controls.Charts;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class which provides the metadata of the DataLegendSeriesGroupInfo description type.
	/// </summary>
	public class DataLegendSeriesGroupInfoDescriptionMetadata
	{
		#region Namespace Fields
		/// <summary>
		/// A dictionary containing the common API metadata used by this description type and its dependents.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		#endregion

		/// <summary>
		/// Runs the same steps even though the table is empty. The empty dictionary is still a
		/// distinct instance, so the seen check works by reference.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// share record descriptions and events with other descriptions
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// prevent endless loops where different description types have the same property types
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Left empty because DataLegendSeriesGroupInfoDescription declares no properties beyond
		/// Type. The registered table therefore has no entries.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
		}

		/// <summary>
		/// Registers the metadata for descriptions in this module.
		/// </summary>
		/// <param name="context">The TypeDescriptionContext in which to search for dependent metadata and register self.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Registers the name and factory even though no properties exist, so the type can
			// still be created by the name its Type property returns.
			context.RegisterDescriptionConstructor("DataLegendSeriesGroupInfo", () => { return new DataLegendSeriesGroupInfoDescription(); });

			context.Register("DataLegendSeriesGroupInfo", _metadata);
		}
	}
}
