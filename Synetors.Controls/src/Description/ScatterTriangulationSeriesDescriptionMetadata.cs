/*
 * Builds the metadata for the abstract ScatterTriangulationSeries description by copying the
 * series base entries and adding typed entries for its paths, references, legend fields and status
 * event. Registration does the series base first, then this type. The status event's argument type
 * is registered only on the pass that marks this dictionary seen. No factory is registered, since
 * the described class is abstract.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class ScatterTriangulationSeriesDescriptionMetadata
	{
		
		#region ScatterTriangulationSeriesDescriptionMetadata
		private static Dictionary<string, string> _metadata;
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
			// Runs only after MarkSeen, so a repeat registration with the same context skips it.
			TriangulationStatusEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // move inherited metadata in first

			SeriesDescriptionMetadata.FillMetadata(metadata);

			// chain metadata on base	

			metadata["XMemberPath"] = "String";
			metadata["YMemberPath"] = "String";

			metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
			// A key ending in an @ suffix adds an attribute to the property named before the @, in
			// the same flat dictionary.
			metadata["XAxisRef@nameBinding"] = "true";
			metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
			metadata["YAxisRef@nameBinding"] = "true";
			metadata["TrianglesSourceRef"] = "(w:TrianglesSource,p:TrianglesSource)DataRef::object";
			metadata["TriangleVertexMemberPath1"] = "String";
			metadata["TriangleVertexMemberPath2"] = "String";
			metadata["TriangleVertexMemberPath3"] = "String";
			

			metadata["XMemberAsLegendLabel"] = "String";
			metadata["YMemberAsLegendLabel"] = "String";
						
			metadata["XMemberAsLegendUnit"] = "String";
			metadata["YMemberAsLegendUnit"] = "String";

			metadata["TriangulationStatusChangedRef"] = "EventRef:TriangulationStatusEventHandler:triangulationStatusChanged";
			metadata["TriangulationStatusChangedRef@args"] = "TriangulationStatusEventArgs";
		}
		#endregion

        public static void Register(TypeDescriptionContext context)
        {
            SeriesDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.Register("ScatterTriangulationSeries", _metadata);
		}
	}
}
