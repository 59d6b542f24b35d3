/*
 * Describes a change event argument whose Detail may hold a value of any type, and registers it
 * with a TypeDescriptionContext. The metadata class lazily builds one static dictionary of type
 * tags. Register then adds a parameterless factory and that dictionary under the name the Type
 * property returns.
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
    /// Event arguments for value changes that can be of any type.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebComponentDataValueChangedEventArgsDescription : Description {
        /// <summary>
        /// Typed as object, so Detail can hold any value, including null, which is also its value
        /// until set.
        /// </summary>
        private object _detail;
    	public virtual string Type { get { return "WebComponentDataValueChangedEventArgs"; } }
    

    	public WebComponentDataValueChangedEventArgsDescription() {

    	}
    
    	#region Properties 
    
    	/// <summary>
    	/// The new value.
    	/// </summary>
    	[ClientName("detail")]
    	public object Detail {
    		get { return _detail; }
    		// The value is stored first; the name handed to MarkDirty matches the Detail metadata
    		// key.
    		set { _detail = value; MarkDirty("Detail"); }
    	}
    	#endregion
    }
    
    public class WebComponentDataValueChangedEventArgsDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	/// <summary>
    	/// Fills the static dictionary once, then calls MarkSeen only when the given context
    	/// reports through HasMetadata that it lacks this dictionary.
    	/// </summary>
    	static void EnsureMetadata(TypeDescriptionContext context) {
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
    		metadata["__qualifiedNameTS"] = "String:ComponentDataValueChangedEventArgs";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
    		// Tagged Unknown to match the object-typed property. Unlike the bool and date
    		// variants, this type writes no __marshalByValue entry.
    		metadata["Detail"] = "Unknown";
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
    		// Runs before context.Register so that _metadata is never null when it is passed on.
    		EnsureMetadata(context);
    		context.RegisterDescriptionConstructor("WebComponentDataValueChangedEventArgs", () => { return new WebComponentDataValueChangedEventArgsDescription(); });
    		context.Register("WebComponentDataValueChangedEventArgs", _metadata);
    	}
    
    }
    
}
