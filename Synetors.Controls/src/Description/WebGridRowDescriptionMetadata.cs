/*
 * Registers metadata for the grid row by extending the row-directive metadata. FillMetadata copies
 * the base entries into the same dictionary and then overwrites or adds the grid-row entries.
 * Register registers the base type before this one.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  public class WebGridRowDescriptionMetadata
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
    }
    internal static void FillMetadata(Dictionary<string, string> metadata)
    {
      // The base entries go in first, so the assignments below overwrite any keys the base also
      // sets rather than being overwritten by them.
      WebRowDirectiveDescriptionMetadata.FillMetadata(metadata);

      metadata["__qualifiedNameTS"] = "String:GridRow";
      metadata["__tagNameWC"] = "String:igc-grid-row";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      // Drops any __skipSuffix entry inherited from the base fill. The ContainsKey check makes
      // this a no-op when the base did not add one.
      if (metadata.ContainsKey("__skipSuffix")) { metadata.Remove("__skipSuffix"); }
    }
    public static void Register(TypeDescriptionContext context)
    {
      // The base type is registered first, so the row-directive entries are already in the context
      // when WebGridRow is registered.
      WebRowDirectiveDescriptionMetadata.Register(context);
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("WebGridRow", () =>
      {
        return new WebGridRowDescription();
      });
      context.Register("WebGridRow", _metadata);
    }
    public WebGridRowDescriptionMetadata()
    {
    }
    static WebGridRowDescriptionMetadata()
    {
    }
  }
}
