/*
 * Registers metadata for the grid scroll event args. The table is built once and marked seen once
 * per context, and on that first visit the detail type's metadata is registered too, because the
 * Detail entry refers to it as an exported type.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  public class WebGridScrollEventArgsDescriptionMetadata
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
      // Registers the detail metadata only on the first visit for a context, after this table is
      // marked seen.
      WebGridScrollEventArgsDetailDescriptionMetadata.Register(context);
    }
    internal static void FillMetadata(Dictionary<string, string> metadata)
    {
      metadata["__qualifiedNameTS"] = "String:GridScrollEventArgs";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      metadata["__marshalByValue"] = "Boolean";
      metadata["__skipSuffix"] = "Boolean";
      metadata["Detail"] = "ExportedType:WebGridScrollEventArgsDetail";
    }
    public static void Register(TypeDescriptionContext context)
    {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("WebGridScrollEventArgs", () =>
      {
        return new WebGridScrollEventArgsDescription();
      });
      context.Register("WebGridScrollEventArgs", _metadata);
    }
    public WebGridScrollEventArgsDescriptionMetadata()
    {
    }
    static WebGridScrollEventArgsDescriptionMetadata()
    {
    }
  }
}
