/*
 * Registers metadata for the row edit actions template context. It builds the static table once,
 * marks it seen once per context, and registers both a constructor and the table under
 * WebGridRowEditActionsTemplateContext. No dependent type is registered, because the only property
 * entry is a method-reference kind rather than an exported type.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  public class WebGridRowEditActionsTemplateContextDescriptionMetadata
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
      metadata["__qualifiedNameTS"] = "String:GridRowEditActionsTemplateContext";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      metadata["__marshalByValue"] = "Boolean";
      metadata["__skipSuffix"] = "Boolean";
      // The property is a plain string in the description class, but this entry uses a MethodRef
      // descriptor, so the C# type and the metadata type differ for ImplicitRef.
      metadata["ImplicitRef"] = "(w:Implicit,p:Implicit)MethodRef";
    }
    public static void Register(TypeDescriptionContext context)
    {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("WebGridRowEditActionsTemplateContext", () =>
      {
        return new WebGridRowEditActionsTemplateContextDescription();
      });
      context.Register("WebGridRowEditActionsTemplateContext", _metadata);
    }
    public WebGridRowEditActionsTemplateContextDescriptionMetadata()
    {
    }
    static WebGridRowEditActionsTemplateContextDescriptionMetadata()
    {
    }
  }
}
