/*
 * Describes the date change event argument as a Description with a DateTime Detail, and registers
 * it with a TypeDescriptionContext. A companion metadata class lazily fills one static dictionary
 * with type tags, including a __marshalByValue entry. Register then adds a factory and that
 * dictionary under the name the Type property returns.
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
    /// Event arguments for date value changes.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebComponentDateValueChangedEventArgsDescription : Description {
        /// <summary>
        /// DateTime is a struct, so an unset Detail holds DateTime.MinValue rather than null.
        /// </summary>
        System.DateTime _detail;
    	public virtual string Type { get { return "WebComponentDateValueChangedEventArgs"; } }
    

    	public WebComponentDateValueChangedEventArgsDescription() {

    	}
    
    	#region Properties 
    
    	[ClientName("detail")]
    	public System.DateTime Detail {
    		get { return _detail; }
    		// Assigns first, then passes the property name, which is also the Detail key in the
    		// metadata, to MarkDirty.
    		set { _detail = value; MarkDirty("Detail"); }
    	}
    	#endregion
        [DontObfuscateAttribute]  
    	static bool __marshalByValue = true;
        /// <summary>
        /// This value equals the text after String: in the __qualifiedNameTS entry.
        /// </summary>
        [DontObfuscateAttribute]  
    	static string __marshalByValueAlias = "ComponentDateValueChangedEventArgs";
    
    }
    
    public class WebComponentDateValueChangedEventArgsDescriptionMetadata {
    	static Dictionary<string, string> _metadata;
    	/// <summary>
    	/// On the first call, creates and fills the shared dictionary. For each later context,
    	/// MarkSeen runs only when HasMetadata returns false.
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
    		metadata["__qualifiedNameTS"] = "String:ComponentDateValueChangedEventArgs";
    		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
    		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
    		metadata["__marshalByValue"] = "Boolean";
    		// Date is the type tag paired with the DateTime property.
    		metadata["Detail"] = "Date";
    	}
    	#endregion 
    
    	public static void Register(TypeDescriptionContext context) {
    		// EnsureMetadata comes first because _metadata stays null until it runs.
    		EnsureMetadata(context);
    		context.RegisterDescriptionConstructor("WebComponentDateValueChangedEventArgs", () => { return new WebComponentDateValueChangedEventArgsDescription(); });
    		context.Register("WebComponentDateValueChangedEventArgs", _metadata);
    	}
    
    }
    
}
