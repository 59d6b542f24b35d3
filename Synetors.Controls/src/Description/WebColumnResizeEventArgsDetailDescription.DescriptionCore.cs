/*
 * Describes the detail payload of a column-resize event: the resized column as a
 * WebColumnDescription, plus the previous and new widths kept as strings. It derives from
 * WebBaseEventArgsDetailDescription and overrides Type with the key its metadata class registers.
 * Each setter stores the value and passes the C# property name, not the lowercase client name, to
 * MarkDirty.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;
    
    using Synetors.Controls.Description.WebControlsPrimitives;    
    using Synetors.Controls.Charts;
    using Synetors.Controls.Editors;
    using Synetors.Controls.Gauges;
    using Synetors.Controls.Interactions;
    using Synetors.Controls.LayoutManager;
    using Synetors.Controls.LayoutManager.Primitives;
    using Synetors.Controls.Maps;
    using Synetors.Controls.Menus;
    using Synetors.Controls.Primitives;
    using Synetors.Controls.Schedules;
    using Synetors.Controls.Schedules.Primitives;
    using Synetors.Windows.Controls;
    
    [DontHide]
    [DontObfuscate]
    public class WebColumnResizeEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
      
      private WebColumnDescription _column;
          
      /// <summary>
      /// Any string is kept as given. Nothing here parses it or checks its unit, and null is stored
      /// like any other value. The same holds for _newWidth.
      /// </summary>
      private string _prevWidth;
          
      private string _newWidth;
          
      /// <summary>
      /// Overrides the base Type. Callers reading it through the base type still get this detail
      /// type's key, "WebColumnResizeEventArgsDetail".
      /// </summary>
      public override string Type { get {
        return "WebColumnResizeEventArgsDetail"; } }
      
      public WebColumnResizeEventArgsDetailDescription () 
      {
      }
      
      [ClientName("column")]
      
      public WebColumnDescription  Column{ get { return _column; } set{ _column = value; this.MarkDirty("Column"); } }
    
      [ClientName("prevWidth")]
      
      public string  PrevWidth{ get { return _prevWidth; } set{ _prevWidth = value; this.MarkDirty("PrevWidth"); } }
    
      [ClientName("newWidth")]
      
      public string  NewWidth{ get { return _newWidth; } set{ _newWidth = value; this.MarkDirty("NewWidth"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnResizeEventArgsDetail";
    }
}
