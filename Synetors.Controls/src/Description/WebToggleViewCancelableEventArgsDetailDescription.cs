/*
 * Describes the detail part of a cancelable toggle-view event, holding one Id string that is
 * marked dirty on every set.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebToggleViewCancelableEventArgsDetailDescription : Description
	{
        
		public virtual string Type
		{
			get
			{
				return "WebToggleViewCancelableEventArgsDetail";
			}
		}
        
        
 
		private string _id;
	
		[ClientName("id")]
		
		public string Id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
				MarkDirty("Id");
			}

		}
		
		/// <summary>
		/// These static fields go with the "__marshalByValue" Boolean key in the matching metadata.
		/// </summary>
		[DontObfuscate()]
		private static bool __marshalByValue = true;
		[DontObfuscate()]
		private static string __marshalByValueAlias = "ToggleViewCancelableEventArgsDetail";
    
	}
}
