/*
 * Describes the detail payload of a grid scroll event by extending the base event-args detail
 * description. It adds a Direction string, the raw Event object and a numeric ScrollPosition, each
 * marked dirty by name on every assignment. Type is overridden to WebGridScrollEventArgsDetail.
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
  public class WebGridScrollEventArgsDetailDescription : WebBaseEventArgsDetailDescription
  {
    public override string Type { get { return "WebGridScrollEventArgsDetail"; } }
    /// <summary>
    /// As with the other marshal-by-value descriptions here, the alias is the type name without the
    /// Web prefix.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static bool __marshalByValue = true;
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static string __marshalByValueAlias = "GridScrollEventArgsDetail";

    private string _direction;
    [System.Runtime.CompilerServices.ClientNameAttribute("direction")]
    public string Direction
    {
      get
      {
        return _direction;
      }
      set
      {
        _direction = value;
        MarkDirty("Direction");
      }
    }

    private object _event;
    [System.Runtime.CompilerServices.ClientNameAttribute("event")]
    public object Event
    {
      get
      {
        return _event;
      }
      set
      {
        _event = value;
        MarkDirty("Event");
      }
    }

    /// <summary>
    /// Defaults to 0 and is not range-checked, so negative or fractional positions are stored
    /// exactly as given.
    /// </summary>
    private double _scrollPosition;
    [System.Runtime.CompilerServices.ClientNameAttribute("scrollPosition")]
    public double ScrollPosition
    {
      get
      {
        return _scrollPosition;
      }
      set
      {
        _scrollPosition = value;
        MarkDirty("ScrollPosition");
      }
    }

    public WebGridScrollEventArgsDetailDescription()
    {
    }
  }
}
