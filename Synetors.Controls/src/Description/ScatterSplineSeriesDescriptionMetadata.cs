/*
 * Builds the ScatterSplineSeries metadata from the scatter base entries plus a Stiffness entry. It
 * registers that metadata and a factory under the ScatterSplineSeries name, after the scatter base
 * type is registered.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class ScatterSplineSeriesDescriptionMetadata
	{
		
		#region ScatterSplineSeriesDescriptionMetadata
		/// <summary>
		/// Built on the first call and then shared by every context this class registers with,
		/// because the field is static.
		/// </summary>
		private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}

			// When the context already holds this dictionary, the method returns and MarkSeen is
			// skipped.
			if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			ScatterBaseDescriptionMetadata.FillMetadata(metadata);

			// chain metadata on base	

			metadata["Stiffness"] = "Number:double";
		}
		#endregion

        public static void Register(TypeDescriptionContext context)
        {
            ScatterBaseDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ScatterSplineSeries", () => new ScatterSplineSeriesDescription());
			context.Register("ScatterSplineSeries", _metadata);
	    }
	}
}
