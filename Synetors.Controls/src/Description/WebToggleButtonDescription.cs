/*
 * Holds a toggle button's value, selected and disabled settings; each setter stores the value and
 * marks that property dirty.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebToggleButtonDescription : Description
	{
        
		public virtual string Type
		{
			get
			{
				return "WebToggleButton";
			}
		}
        
        
 
		private string _value;
	
		[ClientName("value")]
		
		public string Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				// The name passed to MarkDirty is the C# property name, which is also the metadata
				// key. It is marked dirty even when the value has not changed.
				MarkDirty("Value");
			}

		}
		
 
		private bool _selected;
	
		[ClientName("selected")]
		
		public bool Selected
		{
			get
			{
				return this._selected;
			}
			set
			{
				this._selected = value;
				MarkDirty("Selected");
			}

		}
		
 
		private bool _disabled;
	
		[ClientName("disabled")]
		
		public bool Disabled
		{
			get
			{
				return this._disabled;
			}
			set
			{
				this._disabled = value;
				MarkDirty("Disabled");
			}

		}
		
    
	}
}
