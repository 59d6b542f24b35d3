/*
 * Declares a description holding a string array Key and an object array Value, registered under
 * "LayoutPrimaryKeyValue". Its metadata class has no base type to copy from or register first.
 * Unlike the expression descriptions, its map lists the __marshalByValue flag itself.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [DontObfuscate]
  [DontHide]
  public class LayoutPrimaryKeyValueDescription : Synetors.Controls.Description.Description {
    [DontObfuscate]
    private static bool __marshalByValue = true;
    [DontObfuscate]
    private static string __marshalByValueAlias = "LayoutPrimaryKeyValue";
    /// <summary>
    /// Both arrays start null. Each setter stores the array reference it is given and marks its
    /// property name dirty, so changing an element inside the array does not reach MarkDirty.
    /// </summary>
    private string[] _key = null;
    [ClientName("key")]
    public string[] Key {
      get {
        return _key;
      }

      set {
        _key = value;
        MarkDirty("Key");
      }
    }

    private object[] _value = null;
    [ClientName("value")]
    public object[] Value {
      get {
        return _value;
      }

      set {
        _value = value;
        MarkDirty("Value");
      }
    }

    /// <summary>
    /// Same name as the alias field and as the registration key.
    /// </summary>
    public virtual string Type {
      get {
        return "LayoutPrimaryKeyValue";
      }
    }

    public LayoutPrimaryKeyValueDescription() {
    }
  }
}

namespace Synetors.Controls.Description {
  public class LayoutPrimaryKeyValueDescriptionMetadata {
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
        // Only this map lists the static __marshalByValue field, as a Boolean entry; the alias
        // field has no entry.
        metadata["__marshalByValue"] = "Boolean";
        metadata["Key"] = "Array:string";
        metadata["Value"] = "(w:Value/ObjectArrayTransform,xam:Value/ObjectArrayTransform,wf:Value/ObjectArrayTransform)Collection:object:Array:Object";
    }

    public static void Register(TypeDescriptionContext context) {
      // No base metadata is registered first, because this type extends Description directly.
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("LayoutPrimaryKeyValue", () => new Synetors.Controls.Description.LayoutPrimaryKeyValueDescription());
      context.Register("LayoutPrimaryKeyValue", _metadata);
    }
  }
}
