/*
 * Holds the template context for a grid row's edit text, with one numeric Implicit value. The
 * setter assigns the value and then calls MarkDirty("Implicit") every time, with no equality
 * check.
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
  public class WebGridRowEditTextTemplateContextDescription : Description
  {
    public virtual string Type { get { return "WebGridRowEditTextTemplateContext"; } }
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static bool __marshalByValue = true;
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static string __marshalByValueAlias = "GridRowEditTextTemplateContext";

    /// <summary>
    /// A double defaults to 0, so an Implicit that was never set reads as 0 rather than as absent.
    /// </summary>
    private double _implicit;
    [System.Runtime.CompilerServices.ClientNameAttribute("implicit")]
    public double Implicit
    {
      get
      {
        return _implicit;
      }
      set
      {
        _implicit = value;
        MarkDirty("Implicit");
      }
    }

    public WebGridRowEditTextTemplateContextDescription()
    {
    }
  }
}
