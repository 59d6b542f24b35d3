/*
 * Builds and registers the metadata of the vertical stacked series base: the stacked series base
 * entries plus X and Y axis reference entries, each with a name-binding flag. Register handles the
 * base metadata first, then registers this type's shared dictionary under
 * "VerticalStackedSeriesBase". No description constructor is registered here.
 */
namespace Synetors.Controls.Description;

using System.Collections.Generic;
using global::Synetors.Controls;
/// <summary>
/// Contains the typedescription metadata for `VerticalStackedSeriesBase`
/// </summary>
public class VerticalStackedSeriesBaseDescriptionMetadata
{
    private static Dictionary<string, string> _metadata;
    private static void EnsureMetadata(TypeDescriptionContext context)
    {
        if (_metadata == null)
        {
            _metadata = new Dictionary<string, string>();
            FillMetadata(_metadata);
        }
        if (context.HasMetadata(_metadata))
        {
            return;
        }
        context.MarkSeen(_metadata);
    }
    /// <summary>
    /// Base entries go in first, so the axis entries here override any base entries with the same
    /// keys.
    /// </summary>
    internal static new void FillMetadata(Dictionary<string, string> metadata)
    {
        global::Synetors.Controls.Description.StackedSeriesBaseDescriptionMetadata.FillMetadata(metadata);
        metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
        metadata["XAxisRef@nameBinding"] = "true";
        metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
        metadata["YAxisRef@nameBinding"] = "true";
    }
    public static void Register(TypeDescriptionContext context)
    {
        global::Synetors.Controls.Description.StackedSeriesBaseDescriptionMetadata.Register(context);
        EnsureMetadata(context);
        context.Register("VerticalStackedSeriesBase", _metadata);
    }
}
