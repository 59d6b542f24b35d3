/*
 * Registers the metadata for the drag ghost context. It builds the static table once and marks it
 * seen once per context. On that first visit it also registers the base grid directive metadata,
 * because the Grid entry refers to the exported type WebGridBaseDirective.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  public class WebGridRowDragGhostContextDescriptionMetadata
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
      // This runs only on the first visit for a context and only after MarkSeen. So if that
      // registration leads back here, the HasMetadata check returns early instead of registering
      // again.
      WebGridBaseDirectiveDescriptionMetadata.Register(context);
    }
    internal static void FillMetadata(Dictionary<string, string> metadata)
    {
      metadata["__qualifiedNameTS"] = "String:GridRowDragGhostContext";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      metadata["__marshalByValue"] = "Boolean";
      metadata["__skipSuffix"] = "Boolean";
      // Implicit and Data are typed Unknown, to match their object-typed properties. Grid names
      // the exported type that is registered in EnsureMetadata.
      metadata["Implicit"] = "Unknown";
      metadata["Data"] = "Unknown";
      metadata["Grid"] = "ExportedType:WebGridBaseDirective";
    }
    public static void Register(TypeDescriptionContext context)
    {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("WebGridRowDragGhostContext", () =>
      {
        return new WebGridRowDragGhostContextDescription();
      });
      context.Register("WebGridRowDragGhostContext", _metadata);
    }
    public WebGridRowDragGhostContextDescriptionMetadata()
    {
    }
    static WebGridRowDragGhostContextDescriptionMetadata()
    {
    }
  }
}
