/*
 * Describes a date filtering operand that adds no properties to
 * WebBaseDateTimeFilteringOperandDescription, and registers it with a TypeDescriptionContext. Its
 * metadata starts as a copy of the base operand's entries and is then overwritten with this type's
 * grids-package tags. Register registers the base operand first, then this type's factory and
 * dictionary under the Type string.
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
    /// Describes a date filtering operand.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebDateFilteringOperandDescription : WebBaseDateTimeFilteringOperandDescription {
    	/// <summary>
    	/// Overrides the base operand's Type; the value is also the key in both registration calls.
    	/// </summary>
    	public override string Type { get { return "WebDateFilteringOperand"; } }
    

    	public WebDateFilteringOperandDescription() {

    	}
    
    }
    
    public class WebDateFilteringOperandDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	static void EnsureMetadata(TypeDescriptionContext context) {
    	  if (_metadata == null) {
    	    _metadata = new Dictionary<string, string>();
    	    FillMetadata(_metadata);
    	  }
    	  // The base operand's entries are copied in only on the first call, when the static
    	  // dictionary is created. Later contexts reach MarkSeen only when HasMetadata returns
    	  // false.
    	  if (context.HasMetadata(_metadata))
    		return;
    
    	  context.MarkSeen(_metadata);
    	}
    	#region Members 
    
    	internal static void FillMetadata(Dictionary<string, string> metadata)
    	{
			// Runs first because later indexer writes replace same-named keys. __qualifiedNameTS
			// and the import entries therefore end up with this type's values, even if the base
			// wrote them.
			WebBaseDateTimeFilteringOperandDescriptionMetadata.FillMetadata(metadata);
    		metadata["__qualifiedNameTS"] = "String:DateFilteringOperand";
    		metadata["__packageNameWC"] = "String:grids";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
    		// No property keys are added here, so every property entry comes from the base
    		// operand's FillMetadata.
    		metadata["__skipSuffix"] = "Boolean";
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
			// The base operand is registered on every call, before EnsureMetadata and this type's
			// own registration.
			WebBaseDateTimeFilteringOperandDescriptionMetadata.Register(context);
    		EnsureMetadata(context);
    		context.RegisterDescriptionConstructor("WebDateFilteringOperand", () => { return new WebDateFilteringOperandDescription(); });
    		context.Register("WebDateFilteringOperand", _metadata);
    	}
    
    }
    
}
