/*
 * Registers metadata for the row edit text template context. EnsureMetadata builds the table once
 * per process and marks it seen once per context. Register then pairs a factory for the
 * description with the table under WebGridRowEditTextTemplateContext. Nothing dependent is
 * registered, because the only property is numeric.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  public class WebGridRowEditTextTemplateContextDescriptionMetadata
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
      metadata["__qualifiedNameTS"] = "String:GridRowEditTextTemplateContext";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      metadata["__marshalByValue"] = "Boolean";
      metadata["__skipSuffix"] = "Boolean";
      // Kind Number with argument double, which matches the double field in the description class.
      metadata["Implicit"] = "Number:double";
    }
    public static void Register(TypeDescriptionContext context)
    {
      EnsureMetadata(context);
      context.RegisterDescriptionConstructor("WebGridRowEditTextTemplateContext", () =>
      {
        return new WebGridRowEditTextTemplateContextDescription();
      });
      context.Register("WebGridRowEditTextTemplateContext", _metadata);
    }
    public WebGridRowEditTextTemplateContextDescriptionMetadata()
    {
    }
    static WebGridRowEditTextTemplateContextDescriptionMetadata()
    {
    }
  }
}
