/*
 * Wraps a grid scroll event as a description with one Detail property holding the scroll details.
 * Its setter stores the value and then calls MarkDirty("Detail") on every assignment.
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
  public class WebGridScrollEventArgsDescription : Description
  {
    public virtual string Type { get { return "WebGridScrollEventArgs"; } }
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static bool __marshalByValue = true;
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static string __marshalByValueAlias = "GridScrollEventArgs";

    /// <summary>
    /// Null until assigned. The detail description carries the direction, event and scroll
    /// position.
    /// </summary>
    private WebGridScrollEventArgsDetailDescription _detail;
    [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
    public WebGridScrollEventArgsDetailDescription Detail
    {
      get
      {
        return _detail;
      }
      set
      {
        _detail = value;
        MarkDirty("Detail");
      }
    }

    public WebGridScrollEventArgsDescription()
    {
    }
  }
}
