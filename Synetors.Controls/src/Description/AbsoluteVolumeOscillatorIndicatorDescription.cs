/*
 * Describes the absolute volume oscillator indicator to the description system. The description
 * class holds two integer periods and reports each change through MarkDirty. The metadata class
 * builds one shared map from property name to type string and registers it with a
 * TypeDescriptionContext, together with a factory for the description. Register first runs the
 * base indicator's Register, then fills this type's metadata and registers both the factory and
 * the metadata under the name that Type returns.
 */
namespace Synetors.Controls.Description;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

[global::System.Runtime.CompilerServices.DontHide]
[global::System.Runtime.CompilerServices.DontObfuscate]
public class AbsoluteVolumeOscillatorIndicatorDescription
: global::Synetors.Controls.Description.StrategyBasedIndicatorDescription
{
    private int _shortPeriod;
    private int _longPeriod;
    /// <summary>
    /// Must equal the name used in Register below, because that name keys both the factory and the
    /// metadata.
    /// </summary>
    public override string Type
    {
        get
        {
            return "AbsoluteVolumeOscillatorIndicator";
        }
    }
    /// <summary>
    /// Creates a new instance of <see cref="AbsoluteVolumeOscillatorIndicatorDescription"/>.
    /// </summary>
    public AbsoluteVolumeOscillatorIndicatorDescription() { }


    /// <summary>
    /// Gets or sets the `ShortPeriod` of this `AbsoluteVolumeOscillatorIndicatorDescription`.
    /// </summary>
    [global::System.Runtime.CompilerServices.ClientName("shortPeriod")]
    public int ShortPeriod
    {
        get
        {
            return _shortPeriod;
        }
        set
        {
            _shortPeriod = value;
            // Flags the property as changed after the field is stored, using a name that matches
            // the metadata key "ShortPeriod". It is called even when the new value equals the old
            // one.
            this.MarkDirty("ShortPeriod");
        }
    }
    /// <summary>
    /// Gets or sets the `LongPeriod` of this `AbsoluteVolumeOscillatorIndicatorDescription`.
    /// </summary>
    [global::System.Runtime.CompilerServices.ClientName("longPeriod")]
    public int LongPeriod
    {
        get
        {
            return _longPeriod;
        }
        set
        {
            _longPeriod = value;
            this.MarkDirty("LongPeriod");
        }
    }
}
/// <summary>
/// Contains the typedescription metadata for `AbsoluteVolumeOscillatorIndicator`
/// </summary>
public class AbsoluteVolumeOscillatorIndicatorDescriptionMetadata
{
    private static Dictionary<string, string> _metadata;
    /// <summary>
    /// Fills the static dictionary on the first call only, then marks it seen on the context unless
    /// the context already reports having it.
    /// </summary>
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
    /// Base entries are added first, so an entry here with the same key overrides the base one.
    /// </summary>
    internal static new void FillMetadata(Dictionary<string, string> metadata)
    {
        global::Synetors.Controls.Description.StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        metadata["ShortPeriod"] = "Number:int";
        metadata["LongPeriod"] = "Number:int";
    }
    public static void Register(TypeDescriptionContext context)
    {
        global::Synetors.Controls.Description.StrategyBasedIndicatorDescriptionMetadata.Register(context);
        EnsureMetadata(context);
        
// The factory lets the context create a new description from the type name; it and the metadata
// share the same key.
context.RegisterDescriptionConstructor("AbsoluteVolumeOscillatorIndicator", () => { return new global::Synetors.Controls.Description.AbsoluteVolumeOscillatorIndicatorDescription(); });context.Register("AbsoluteVolumeOscillatorIndicator", _metadata);
    }
}
