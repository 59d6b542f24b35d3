/*
 * Describes the boolean change event argument as a Description with one bool Detail property, and
 * registers that type with a TypeDescriptionContext. Register first makes sure the shared metadata
 * dictionary exists. It then registers a parameterless factory and that dictionary, both under the
 * same name the Type property returns. The dictionary is static, so it is built once and reused by
 * every context that registers this type afterwards.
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
    /// Event arguments for boolean value changes.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebComponentBoolValueChangedEventArgsDescription : Description {
        bool _detail;
    	/// <summary>
    	/// Returns the same string used as the key in RegisterDescriptionConstructor and
    	/// context.Register below, so an instance's type name matches its registered factory.
    	/// </summary>
    	public virtual string Type { get { return "WebComponentBoolValueChangedEventArgs"; } }
    

    	public WebComponentBoolValueChangedEventArgsDescription() {

    	}
    
    	#region Properties 
    
    	[ClientName("detail")]
    	public bool Detail {
    		get { return _detail; }
    		// Stores the new value before passing the property name to MarkDirty; that name is
    		// also the Detail key written by FillMetadata.
    		set { _detail = value; MarkDirty("Detail"); }
    	}
    	#endregion
        [DontObfuscateAttribute]  
    	static bool __marshalByValue = true;
        /// <summary>
        /// The alias is the text after the String: prefix of the __qualifiedNameTS entry below.
        /// </summary>
        [DontObfuscateAttribute]  
    	static string __marshalByValueAlias = "ComponentBoolValueChangedEventArgs";
    
    }
    
    public class WebComponentBoolValueChangedEventArgsDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	/// <summary>
    	/// Builds and fills the dictionary only on the first call. Later calls reuse it, and
    	/// MarkSeen runs only for a context whose HasMetadata check returns false.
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
    		metadata["__qualifiedNameTS"] = "String:ComponentBoolValueChangedEventArgs";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
    		metadata["__marshalByValue"] = "Boolean";
    		metadata["Detail"] = "Boolean";
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
    		// This call must come first: on the very first Register call _metadata is still null,
    		// and context.Register would otherwise receive null.
    		EnsureMetadata(context);
    		context.RegisterDescriptionConstructor("WebComponentBoolValueChangedEventArgs", () => { return new WebComponentBoolValueChangedEventArgsDescription(); });
    		context.Register("WebComponentBoolValueChangedEventArgs", _metadata);
    	}
    
    }
    
}
