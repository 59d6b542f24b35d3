/*
 * Registers a property-less Description for the grid data clone strategy with a
 * TypeDescriptionContext. The only content is the tag dictionary that FillMetadata builds once in
 * a static field. Register uses that dictionary along with a parameterless factory keyed by the
 * Type string.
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
    /// Describes the data cloning strategy.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebDataCloneStrategyDescription : Description {
    	/// <summary>
    	/// Returns the key used by both registration calls below.
    	/// </summary>
    	public virtual string Type { get { return "WebDataCloneStrategy"; } }
    

    	public WebDataCloneStrategyDescription() {

    	}
    
    }
    
    public class WebDataCloneStrategyDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	static void EnsureMetadata(TypeDescriptionContext context) {
    	  // Fills the dictionary on first use. Afterwards, MarkSeen is called only for a context
    	  // whose HasMetadata check fails.
    	  if (_metadata == null) {
    	    _metadata = new Dictionary<string, string>();
    	    FillMetadata(_metadata);
    	  }
    	  if (context.HasMetadata(_metadata))
    		return;
    
    	  context.MarkSeen(_metadata);
    	}
    	#region Members 
    
    	internal static void FillMetadata(Dictionary<string, string> metadata)
    	{
    		metadata["__qualifiedNameTS"] = "String:DataCloneStrategy";
    		// Unlike the core types in this namespace, this entry and the two import entries below
    		// point at the grids package.
    		metadata["__packageNameWC"] = "String:grids";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		// The override import path and the types import path differ only by the trailing
    		// /combined segment.
    		metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
    		metadata["__isPlainObject"] = "Boolean";
    		// All seven entries are type tags; no property keys are written, matching a class with
    		// no properties.
    		metadata["__skipSuffix"] = "Boolean";
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
    		// Creates _metadata if needed, so the dictionary passed to context.Register is not
    		// null.
    		EnsureMetadata(context);
    		context.RegisterDescriptionConstructor("WebDataCloneStrategy", () => { return new WebDataCloneStrategyDescription(); });
    		context.Register("WebDataCloneStrategy", _metadata);
    	}
    
    }
    
}
