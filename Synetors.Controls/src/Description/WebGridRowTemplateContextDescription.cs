/*
 * Holds the template context for a grid row. Its one property, Implicit, is a row type
 * description. The setter stores the reference and then calls MarkDirty("Implicit") on every
 * assignment.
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
  public class WebGridRowTemplateContextDescription : Description
  {
    public virtual string Type { get { return "WebGridRowTemplateContext"; } }
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static bool __marshalByValue = true;
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static string __marshalByValueAlias = "GridRowTemplateContext";

    /// <summary>
    /// Null until assigned. A null assignment is accepted and still marks the property dirty.
    /// </summary>
    private WebRowTypeDescription _implicit;
    [System.Runtime.CompilerServices.ClientNameAttribute("implicit")]
    public WebRowTypeDescription Implicit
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

    public WebGridRowTemplateContextDescription()
    {
    }
  }
}
