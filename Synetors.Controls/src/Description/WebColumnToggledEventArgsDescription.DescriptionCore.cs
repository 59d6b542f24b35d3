/*
 * Describes a column-toggled event argument with a single Detail member of type
 * WebColumnToggledEventArgsDetailDescription. Assigning Detail keeps the reference and reports
 * "Detail" to MarkDirty, with no check for an unchanged value. Type gives the key under which the
 * metadata class binds this class's constructor.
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
    public class WebColumnToggledEventArgsDescription : Description
    {
      
      private WebColumnToggledEventArgsDetailDescription _detail;
          
      public virtual string Type { get {
        // Must match the literal used in WebColumnToggledEventArgsDescriptionMetadata.Register.
        return "WebColumnToggledEventArgs"; } }
      
      public WebColumnToggledEventArgsDescription () 
      {
      }
      
      [ClientName("detail")]
      
      public WebColumnToggledEventArgsDetailDescription  Detail{ get { return _detail; } set{ _detail = value; this.MarkDirty("Detail"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnToggledEventArgs";
    }
}
