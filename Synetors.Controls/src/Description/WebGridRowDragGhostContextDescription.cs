/*
 * Holds the values passed to a grid row drag ghost: an untyped Implicit value, a Data object and a
 * Grid description. Each setter stores the value and then calls MarkDirty with the property's own
 * name, which matches that property's key in the metadata table.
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
  public class WebGridRowDragGhostContextDescription : Description
  {
    public virtual string Type { get { return "WebGridRowDragGhostContext"; } }
    /// <summary>
    /// The __marshalByValue flag mirrors the __marshalByValue metadata entry. Its alias is the type
    /// name without the Web prefix.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static bool __marshalByValue = true;
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    private static string __marshalByValueAlias = "GridRowDragGhostContext";

    private object _implicit;
    [System.Runtime.CompilerServices.ClientNameAttribute("implicit")]
    public object Implicit
    {
      get
      {
        return _implicit;
      }
      // MarkDirty runs after the field is assigned and without any equality check, so assigning
      // the same value again still marks Implicit dirty.
      set
      {
        _implicit = value;
        MarkDirty("Implicit");
      }
    }

    private object _data;
    [System.Runtime.CompilerServices.ClientNameAttribute("data")]
    public object Data
    {
      get
      {
        return _data;
      }
      set
      {
        _data = value;
        MarkDirty("Data");
      }
    }

    /// <summary>
    /// Typed as the base grid directive description, so any description derived from it can be
    /// assigned here.
    /// </summary>
    private WebGridBaseDirectiveDescription _grid;
    [System.Runtime.CompilerServices.ClientNameAttribute("grid")]
    public WebGridBaseDirectiveDescription Grid
    {
      get
      {
        return _grid;
      }
      set
      {
        _grid = value;
        MarkDirty("Grid");
      }
    }

    public WebGridRowDragGhostContextDescription()
    {
    }
  }
}
