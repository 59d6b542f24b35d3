/*
 * Describes the context passed to a column template as two WebColumnDescription references,
 * Implicit and Column. Each is sent under its lowercase ClientName. Setters store the reference
 * and call MarkDirty with the property name. Nothing compares or copies the values, so the same
 * object may be assigned to both.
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
    public class WebColumnTemplateContextDescription : Description
    {
      
      /// <summary>
      /// Null until assigned, as is _column; the constructor sets neither.
      /// </summary>
      private WebColumnDescription _implicit;
          
      private WebColumnDescription _column;
          
      public virtual string Type { get {
        // Same literal as the key passed to Register in
        // WebColumnTemplateContextDescriptionMetadata.
        return "WebColumnTemplateContext"; } }
      
      public WebColumnTemplateContextDescription () 
      {
      }
      
      [ClientName("implicit")]
      
      public WebColumnDescription  Implicit{ get { return _implicit; } set{ _implicit = value; this.MarkDirty("Implicit"); } }
    
      [ClientName("column")]
      
      public WebColumnDescription  Column{ get { return _column; } set{ _column = value; this.MarkDirty("Column"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnTemplateContext";
    }
}
