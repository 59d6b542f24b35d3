/*
 * Registers metadata for the grid row template context. The table is built once and marked seen
 * once per context, and on that first visit the WebRowType metadata is registered too, because the
 * Implicit entry names it as an exported type.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  public class WebGridRowTemplateContextDescriptionMetadata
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
      // Registers the type that the Implicit entry refers to, after MarkSeen so this happens at
      // most once per context.
      WebRowTypeDescriptionMetadata.Register(context);
    }
    internal static void FillMetadata(Dictionary<string, string> metadata)
    {
      metadata["__qualifiedNameTS"] = "String:GridRowTemplateContext";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      metadata["__marshalByValue"] = "Boolean";
      metadata["__skipSuffix"] = "Boolean";
      metadata["Implicit"] = "ExportedType:WebRowType";
    }
    public static void Register(TypeDescriptionContext context)
    {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("WebGridRowTemplateContext", () =>
      {
        return new WebGridRowTemplateContextDescription();
      });
      context.Register("WebGridRowTemplateContext", _metadata);
    }
    public WebGridRowTemplateContextDescriptionMetadata()
    {
    }
    static WebGridRowTemplateContextDescriptionMetadata()
    {
    }
  }
}
