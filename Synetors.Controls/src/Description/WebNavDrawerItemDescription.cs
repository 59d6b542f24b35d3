/*
 * Describes a nav drawer item with Type "WebNavDrawerItem" and two flags, disabled and active.
 * Each setter stores its flag and then calls MarkDirty with the property name, which matches the
 * property's metadata key.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using Synetors.Clients.Framework.Serialization;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public partial class WebNavDrawerItemDescription : Description
    { 
    	private bool _disabled;
    	private bool _active;
    
    	[DontObfuscate]
		public virtual string Type { get { return "WebNavDrawerItem"; } }
		[ClientName("disabled")]
		public bool Disabled 
		{
        	get 
        	{ 
        	    
        		return _disabled;
        	}
        	set
        	{
        		
        		_disabled = value;
        		// Called on every assignment, including one that sets the same value again,
        		// because nothing compares the old and new values.
        		MarkDirty( "Disabled" );
        	}
    	}
		[ClientName("active")]
		public bool Active 
		{
        	get 
        	{ 
        	    
        		return _active;
        	}
        	set
        	{
        		
        		_active = value;
        		MarkDirty( "Active" );
        	}
    	}
    }
}
