/*
 * Carries event data whose single property is a Detail description, marked dirty whenever it is
 * set.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebToggleViewCancelableEventArgsDescription : Description
	{
        
		public virtual string Type
		{
			get
			{
				return "WebToggleViewCancelableEventArgs";
			}
		}
        
        
 
		private WebToggleViewCancelableEventArgsDetailDescription _detail;
	
		[ClientName("detail")]
		
		public WebToggleViewCancelableEventArgsDetailDescription Detail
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
		/// These static flag and alias fields go with the "__marshalByValue" key, which the
		/// metadata class sets to "Boolean".
		/// </summary>
		[DontObfuscate()]
		private static bool __marshalByValue = true;
		[DontObfuscate()]
		private static string __marshalByValueAlias = "ToggleViewCancelableEventArgs";
    
	}
}
