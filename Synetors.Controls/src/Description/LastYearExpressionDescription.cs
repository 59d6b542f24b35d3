/*
 * Declares the "LastYearExpression" description, a WrapperExpressionDescription subclass with no
 * members beyond its type name and marshal-by-value flags, plus its metadata class. Register first
 * registers the wrapper-expression metadata. It then builds a shared static map from the wrapper's
 * entries alone and registers a factory and that map under "LastYearExpression".
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [DontObfuscate]
  [DontHide]
  public class LastYearExpressionDescription : Synetors.Controls.Description.WrapperExpressionDescription {
    [DontObfuscate]
    private static bool __marshalByValue = true;
    /// <summary>
    /// Matches the Type string and the key passed to Register below.
    /// </summary>
    [DontObfuscate]
    private static string __marshalByValueAlias = "LastYearExpression";

    public override string Type {
      get {
        return "LastYearExpression";
      }
    }

    public LastYearExpressionDescription() {
    }
  }
}

namespace Synetors.Controls.Description {
  public class LastYearExpressionDescriptionMetadata {
    private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
    private static void EnsureMetadata(TypeDescriptionContext context) {
      if (_metadata == null) {
        _metadata = new System.Collections.Generic.Dictionary<string, string>();
        FillMetadata(_metadata);
      }
      // Skips MarkSeen for a context that already reports the shared map.
      if (context.HasMetadata(_metadata)) {
        return;
      }
      context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
      // Only the wrapper's entries end up in this map.
      Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
    }

    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.WrapperExpressionDescriptionMetadata.Register(context);
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("LastYearExpression", () => new Synetors.Controls.Description.LastYearExpressionDescription());
      context.Register("LastYearExpression", _metadata);
    }
  }
}
