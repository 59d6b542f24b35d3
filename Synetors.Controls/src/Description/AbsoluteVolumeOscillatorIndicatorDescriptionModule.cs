/*
 * Entry point that registers the absolute volume oscillator indicator's metadata and factory,
 * along with its base indicator's, by passing the context on to the metadata class's Register.
 */
namespace Synetors.Controls.Description;

using System.ComponentModel;
using System.Windows.Controls;
/// <summary>
/// Registers the `AbsoluteVolumeOscillatorIndicator` description metadata.
/// </summary>
[global::System.Runtime.CompilerServices.SwiftExposedToObjC()]
[global::System.Runtime.CompilerServices.DontObfuscate()]
public class AbsoluteVolumeOscillatorIndicatorDescriptionModule
{
    public static void Register(TypeDescriptionContext context)
    {
        global::Synetors.Controls.Description.AbsoluteVolumeOscillatorIndicatorDescriptionMetadata.Register(context);
    }
}
