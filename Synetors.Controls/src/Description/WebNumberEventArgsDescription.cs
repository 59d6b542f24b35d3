/*
 * Describes event arguments that carry a single number, Detail, as a double; the setter stores it
 * and calls MarkDirty with "Detail", the property's metadata key.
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
    public partial class WebNumberEventArgsDescription : Description
    { 
    	private double _detail;
    
    	[DontObfuscate]
		public virtual string Type { get { return "WebNumberEventArgs"; } }
		[ClientName("detail")]
		public double Detail 
		{
        	get 
        	{ 
        	    
        		return _detail;
        	}
        	set
        	{
        		
        		_detail = value;
        		MarkDirty( "Detail" );
        	}
    	}
		/// <summary>
		/// A static marshal-by-value flag and alias. The metadata for this type also lists a
		/// __marshalByValue entry, and the alias equals its __qualifiedNameTS value,
		/// NumberEventArgs.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "NumberEventArgs";
    }
}
