/*
 * Declares a description whose only member is its type name, "LegendTextContentChangedEventArgs",
 * plus a metadata class that registers a factory for it together with a property map. No base
 * metadata is registered first.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [DontObfuscate]
  [DontHide]
  public class LegendTextContentChangedEventArgsDescription : Synetors.Controls.Description.Description {
    public virtual string Type {
      get {
        return "LegendTextContentChangedEventArgs";
      }
    }

    public LegendTextContentChangedEventArgsDescription() {
    }
  }
}

namespace Synetors.Controls.Description {
  public class LegendTextContentChangedEventArgsDescriptionMetadata {
    private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
    private static void EnsureMetadata(TypeDescriptionContext context) {
      if (_metadata == null) {
        _metadata = new System.Collections.Generic.Dictionary<string, string>();
        // The dictionary exists before FillMetadata runs, so the map passed to Register is never
        // null, even though it is empty.
        FillMetadata(_metadata);
      }
      if (context.HasMetadata(_metadata)) {
        return;
      }
      context.MarkSeen(_metadata);
    }

    /// <summary>
    /// Adds no entries, so the map registered for this type is empty.
    /// </summary>
    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
    }

    public static void Register(TypeDescriptionContext context) {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("LegendTextContentChangedEventArgs", () => new Synetors.Controls.Description.LegendTextContentChangedEventArgsDescription());
      context.Register("LegendTextContentChangedEventArgs", _metadata);
    }
  }
}
