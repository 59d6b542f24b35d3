/*
 * Defines the description for a label-format-override event, which carries a DateTime, a time-axis
 * label format and a label string, plus the metadata class that registers it under
 * "LabelFormatOverrideEventArgs". Each setter stores its value and then calls MarkDirty with the
 * property's own name, which matches the keys FillMetadata writes. Registering this type also
 * registers the TimeAxisLabelFormat metadata, the type used by Format.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [DontObfuscate]
  [DontHide]
  public class LabelFormatOverrideEventArgsDescription : Synetors.Controls.Description.Description {
    private System.DateTime _dateTime;
    [ClientName("dateTime")]
    public System.DateTime DateTime {
      get {
        return _dateTime;
      }

      set {
        _dateTime = value;
        // The string passed to MarkDirty is the same as the metadata key "DateTime", so renaming
        // one without the other breaks that pairing.
        MarkDirty("DateTime");
      }
    }

    private Synetors.Controls.Description.TimeAxisLabelFormatDescription _format;
    [ClientName("format")]
    public Synetors.Controls.Description.TimeAxisLabelFormatDescription Format {
      get {
        return _format;
      }

      set {
        _format = value;
        MarkDirty("Format");
      }
    }

    private string _label = null;
    [ClientName("label")]
    public string Label {
      get {
        return _label;
      }

      set {
        _label = value;
        MarkDirty("Label");
      }
    }

    /// <summary>
    /// Returns the same name that the metadata class below uses as the registration key.
    /// </summary>
    public virtual string Type {
      get {
        return "LabelFormatOverrideEventArgs";
      }
    }

    public LabelFormatOverrideEventArgsDescription() {
    }
  }
}

namespace Synetors.Controls.Description {
  public class LabelFormatOverrideEventArgsDescriptionMetadata {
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
      // Runs only on a context that did not yet report this map, and only after MarkSeen, so a
      // nested registration path that leads back here finds the map already marked.
      Synetors.Controls.Description.TimeAxisLabelFormatDescriptionMetadata.Register(context);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
        metadata["DateTime"] = "Date";
        metadata["Format"] = "ExportedType:TimeAxisLabelFormat";
        metadata["Label"] = "String";
    }

    public static void Register(TypeDescriptionContext context) {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("LabelFormatOverrideEventArgs", () => new Synetors.Controls.Description.LabelFormatOverrideEventArgsDescription());
      context.Register("LabelFormatOverrideEventArgs", _metadata);
    }
  }
}
