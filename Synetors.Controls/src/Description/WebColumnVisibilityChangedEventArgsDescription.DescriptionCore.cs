/*
 * Describes a column-visibility-changed event argument whose only member, Detail, holds a
 * WebColumnVisibilityChangedEventArgsDetailDescription. The setter keeps the reference and calls
 * MarkDirty("Detail") on every assignment. Type supplies the key the metadata class uses when
 * binding this class's constructor and metadata map.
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
    public class WebColumnVisibilityChangedEventArgsDescription : Description
    {
      
      private WebColumnVisibilityChangedEventArgsDetailDescription _detail;
          
      public virtual string Type { get {
        // Identical to the first argument of RegisterDescriptionConstructor in
        // WebColumnVisibilityChangedEventArgsDescriptionMetadata.
        return "WebColumnVisibilityChangedEventArgs"; } }
      
      public WebColumnVisibilityChangedEventArgsDescription () 
      {
      }
      
      [ClientName("detail")]
      
      public WebColumnVisibilityChangedEventArgsDetailDescription  Detail{ get { return _detail; } set{ _detail = value; this.MarkDirty("Detail"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnVisibilityChangedEventArgs";
    }
}
