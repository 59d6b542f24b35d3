/*
 * Holds the template context for a grid row's edit actions, with a single string property,
 * ImplicitRef. Its setter stores the value and then calls MarkDirty("ImplicitRef"), so every
 * assignment marks the property dirty, even one that repeats the same string or sets null.
 */
using System;
using System.Security.Permissions;
using System.Security;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Description
{
  [System.Runtime.CompilerServices.DontHideAttribute()]
  [System.Runtime.CompilerServices.DontObfuscateAttribute()]
  public class WebGridRowEditActionsTemplateContextDescription : Description
  {
    public virtual string Type { get { return "WebGridRowEditActionsTemplateContext"; } }
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static bool __marshalByValue = true;
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static string __marshalByValueAlias = "GridRowEditActionsTemplateContext";

    /// <summary>
    /// Null until assigned. The setter accepts any string without checking it.
    /// </summary>
    private string _implicitRef;
    [System.Runtime.CompilerServices.ClientNameAttribute("implicitRef")]
    public string ImplicitRef
    {
      get
      {
        return _implicitRef;
      }
      set
      {
        _implicitRef = value;
        MarkDirty("ImplicitRef");
      }
    }

    public WebGridRowEditActionsTemplateContextDescription()
    {
    }
  }
}
