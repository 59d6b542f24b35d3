/*
 * Describes the detail of a column-visibility change: the column, held as an untyped object, and
 * the new visibility as NewValue. It derives from WebBaseEventArgsDetailDescription and overrides
 * Type with its own key. Each setter stores the value and passes the property name to MarkDirty
 * without comparing against the old value.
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
    public class WebColumnVisibilityChangedEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
      
      /// <summary>
      /// Unlike the resize and toggle details, this Column is typed as object. Any value or null is
      /// stored, matching the "Unknown" tag in the metadata.
      /// </summary>
      private object _column;
          
      /// <summary>
      /// False until assigned; the constructor sets neither field.
      /// </summary>
      private bool _newValue;
          
      public override string Type { get {
        return "WebColumnVisibilityChangedEventArgsDetail"; } }
      
      public WebColumnVisibilityChangedEventArgsDetailDescription () 
      {
      }
      
      [ClientName("column")]
      
      public object  Column{ get { return _column; } set{ _column = value; this.MarkDirty("Column"); } }
    
      [ClientName("newValue")]
      
      public bool  NewValue{ get { return _newValue; } set{ _newValue = value; this.MarkDirty("NewValue"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnVisibilityChangedEventArgsDetail";
    }
}
