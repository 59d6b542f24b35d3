/*
 * Describes the detail of a column-toggled event: the affected column as a WebColumnDescription
 * and a Checked flag. It derives from WebBaseEventArgsDetailDescription and overrides Type with
 * its own registration key. Each setter stores the value and calls MarkDirty with the property
 * name, whether or not the value changed.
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
    public class WebColumnToggledEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
      
      private WebColumnDescription _column;
          
      /// <summary>
      /// False until assigned; the constructor leaves both fields at their defaults.
      /// </summary>
      private bool _checked;
          
      public override string Type { get {
        // Override, so code holding the base detail type still reads this class's key.
        return "WebColumnToggledEventArgsDetail"; } }
      
      public WebColumnToggledEventArgsDetailDescription () 
      {
      }
      
      [ClientName("column")]
      
      public WebColumnDescription  Column{ get { return _column; } set{ _column = value; this.MarkDirty("Column"); } }
    
      [ClientName("checked")]
      
      public bool  Checked{ get { return _checked; } set{ _checked = value; this.MarkDirty("Checked"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnToggledEventArgsDetail";
    }
}
