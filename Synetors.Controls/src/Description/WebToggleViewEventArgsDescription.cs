/*
 * Carries toggle-view event data with one Detail property, typed as the detail description that
 * derives from the base event-args detail.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebToggleViewEventArgsDescription : Description
	{
        
		public virtual string Type
		{
			get
			{
				return "WebToggleViewEventArgs";
			}
		}
        
        
 
		private WebToggleViewEventArgsDetailDescription _detail;
	
		[ClientName("detail")]
		
		public WebToggleViewEventArgsDetailDescription Detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				this._detail = value;
				MarkDirty("Detail");
			}

		}
		
		/// <summary>
		/// Goes with the "__marshalByValue" Boolean entry in this type's metadata map.
		/// </summary>
		[DontObfuscate()]
		private static bool __marshalByValue = true;
		[DontObfuscate()]
		private static string __marshalByValueAlias = "ToggleViewEventArgs";
    
	}
}
