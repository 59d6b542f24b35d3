/*
 * Describes a column-resize event argument as a record with one member, Detail, which holds a
 * WebColumnResizeEventArgsDetailDescription. Assigning Detail stores the reference and passes the
 * name "Detail" to MarkDirty without comparing old and new values, so every assignment counts as a
 * change. Type returns the key that the metadata class registers for this class.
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
    public class WebColumnResizeEventArgsDescription : Description
    {
      
      private WebColumnResizeEventArgsDetailDescription _detail;
          
      /// <summary>
      /// Same literal as the key passed to RegisterDescriptionConstructor and Register in
      /// WebColumnResizeEventArgsDescriptionMetadata.
      /// </summary>
      public virtual string Type { get {
        return "WebColumnResizeEventArgs"; } }
      
      public WebColumnResizeEventArgsDescription () 
      {
      }
      
      [ClientName("detail")]
      
      public WebColumnResizeEventArgsDetailDescription  Detail{ get { return _detail; } set{ _detail = value; this.MarkDirty("Detail"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnResizeEventArgs";
    }
}
