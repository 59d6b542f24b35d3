/*
 * Describes the detail of a column-selection change: four string arrays for the old and new
 * selection and for the columns added and removed, plus a Cancel flag and an untyped Owner. Unlike
 * the resize, toggle and visibility details, it derives directly from Description and declares
 * Type as virtual rather than overriding it. Each setter stores the value as given and passes the
 * property name to MarkDirty.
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
    public class WebColumnSelectionEventArgsDetailDescription : Description
    {
      
      /// <summary>
      /// The arrays are held by reference. Changing an element after assignment does not call
      /// MarkDirty; only assigning a new array does.
      /// </summary>
      private string [] _oldSelection;
          
      private string [] _newSelection;
          
      private string [] _added;
          
      private string [] _removed;
          
      /// <summary>
      /// False until assigned, since the constructor sets nothing.
      /// </summary>
      private bool _cancel;
          
      /// <summary>
      /// Typed as object to match the "Unknown" tag in the metadata. Any value, including null, is
      /// accepted.
      /// </summary>
      private object _owner;
          
      public virtual string Type { get {
        // Same literal as the registration key in
        // WebColumnSelectionEventArgsDetailDescriptionMetadata.
        return "WebColumnSelectionEventArgsDetail"; } }
      
      public WebColumnSelectionEventArgsDetailDescription () 
      {
      }
      
      [ClientName("oldSelection")]
      
      public string []  OldSelection{ get { return _oldSelection; } set{ _oldSelection = value; this.MarkDirty("OldSelection"); } }
    
      [ClientName("newSelection")]
      
      public string []  NewSelection{ get { return _newSelection; } set{ _newSelection = value; this.MarkDirty("NewSelection"); } }
    
      [ClientName("added")]
      
      public string []  Added{ get { return _added; } set{ _added = value; this.MarkDirty("Added"); } }
    
      [ClientName("removed")]
      
      public string []  Removed{ get { return _removed; } set{ _removed = value; this.MarkDirty("Removed"); } }
    
      [ClientName("cancel")]
      
      public bool  Cancel{ get { return _cancel; } set{ _cancel = value; this.MarkDirty("Cancel"); } }
    
      [ClientName("owner")]
      
      public object  Owner{ get { return _owner; } set{ _owner = value; this.MarkDirty("Owner"); } }
    
      [DontObfuscate]
      private static bool __marshalByValue = true;
      
      [DontObfuscate]
      private static string __marshalByValueAlias = "ColumnSelectionEventArgsDetail";
    }
}
