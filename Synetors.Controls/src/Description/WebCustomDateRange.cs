/*
 * Describes a labelled custom date range whose DateRange property holds a nested
 * WebDateRangeValueDescription, and registers it with a TypeDescriptionContext. The metadata class
 * lazily builds one static dictionary. The first time a context lacks that dictionary, it marks it
 * seen and also registers the nested date range type. Register then adds a factory and the
 * dictionary under the name Type returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    using Description = Synetors.Controls.Description.Description;
    using TypeDescriptionContext = Synetors.Controls.Description.TypeDescriptionContext;
    using ApexDependencyProperty = Synetors.Controls.Description.ApexDependencyProperty;
    using ApexDependencyObject = Synetors.Controls.Description.ApexDependencyObject;
    using Utilities = Synetors.Controls.Description.Utilities;
    using WeakMap = Synetors.Controls.Description.WeakMap;
    using WatermarkTextBox = Synetors.Controls.Description.WatermarkTextBox;
    using DescriptionCollection = Synetors.Controls.Description.DescriptionCollection;
    using DescriptionModule = Synetors.Controls.Description.DescriptionModule;

    /// <summary>
    /// Custom date range with a label.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebCustomDateRangeDescription : Description {
        string _label;
        /// <summary>
        /// A reference to another Description, null until DateRange is set.
        /// </summary>
        WebDateRangeValueDescription _dateRange;
    	public virtual string Type { get { return "WebCustomDateRange"; } }
    

    	public WebCustomDateRangeDescription() {

    	}
    
    	#region Properties 
    
    	[ClientName("label")]
    	public string Label {
    		get { return _label; }
    		set { _label = value; MarkDirty("Label"); }
    	}
    
    	[ClientName("dateRange")]
    	public WebDateRangeValueDescription DateRange {
    		get { return _dateRange; }
    		// Stores the reference itself, not a copy of the nested object, then reports
    		// "DateRange" to MarkDirty.
    		set { _dateRange = value; MarkDirty("DateRange"); }
    	}
    	#endregion
    }
    
    public class WebCustomDateRangeDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	static void EnsureMetadata(TypeDescriptionContext context) {
    	  if (_metadata == null) {
    	    _metadata = new Dictionary<string, string>();
    	    FillMetadata(_metadata);
    	  }
    	  // When the context already has this dictionary, the method returns early, so the nested
    	  // registration below is skipped as well.
    	  if (context.HasMetadata(_metadata))
    		return;
    
    	  context.MarkSeen(_metadata);
    	  // Runs only after MarkSeen, so this context registers the nested type once, when it
    	  // first meets this metadata.
    	  WebDateRangeValueDescriptionMetadata.Register(context);
    	}
    	#region Members 
    
    	internal static void FillMetadata(Dictionary<string, string> metadata)
    	{
    		metadata["__qualifiedNameTS"] = "String:CustomDateRange";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
    		metadata["__isPlainObject"] = "Boolean";
    		metadata["Label"] = "String";
    		// Points at the nested type by its registered name, which is why that type is
    		// registered from EnsureMetadata.
    		metadata["DateRange"] = "ExportedType:WebDateRangeValue";
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
    		// Must precede context.Register: it creates _metadata on first use and registers the
    		// nested date range type.
    		EnsureMetadata(context);
    		context.RegisterDescriptionConstructor("WebCustomDateRange", () => { return new WebCustomDateRangeDescription(); });
    		context.Register("WebCustomDateRange", _metadata);
    	}
    
    }
    
}
