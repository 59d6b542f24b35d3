/*
 * Declares the "LastWeekExpression" description, plus its metadata class. Unlike the neighbouring
 * Last… expressions, it derives from OffsettableWeekExpressionDescription rather than the wrapper
 * expression, so both its base registration and its inherited map entries come from the
 * offsettable-week metadata. A factory and the map are registered under "LastWeekExpression".
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [DontObfuscate]
  [DontHide]
  public class LastWeekExpressionDescription : Synetors.Controls.Description.OffsettableWeekExpressionDescription {
    [DontObfuscate]
    private static bool __marshalByValue = true;
    /// <summary>
    /// Equal to the Type string and the registration key.
    /// </summary>
    [DontObfuscate]
    private static string __marshalByValueAlias = "LastWeekExpression";

    public override string Type {
      get {
        return "LastWeekExpression";
      }
    }

    public LastWeekExpressionDescription() {
    }
  }
}

namespace Synetors.Controls.Description {
  public class LastWeekExpressionDescriptionMetadata {
    private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
    private static void EnsureMetadata(TypeDescriptionContext context) {
      if (_metadata == null) {
        _metadata = new System.Collections.Generic.Dictionary<string, string>();
        FillMetadata(_metadata);
      }
      if (context.HasMetadata(_metadata)) {
        return;
      }
      context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
      // Copies the offsettable-week entries only; this type adds none.
      Synetors.Controls.Description.OffsettableWeekExpressionDescriptionMetadata.FillMetadata(metadata);
    }

    public static void Register(TypeDescriptionContext context) {
      // Registers the offsettable-week base before this type's own map and factory.
      Synetors.Controls.Description.OffsettableWeekExpressionDescriptionMetadata.Register(context);
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("LastWeekExpression", () => new Synetors.Controls.Description.LastWeekExpressionDescription());
      context.Register("LastWeekExpression", _metadata);
    }
  }
}
