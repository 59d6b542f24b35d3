/*
 * Describes toggle-view event detail. It adds an Id to the base event-args detail and overrides
 * Type to return its own registration name.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebToggleViewEventArgsDetailDescription : WebBaseEventArgsDetailDescription
	{
        
		public override string Type
		{
			get
			{
				return "WebToggleViewEventArgsDetail";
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
				// Marks "Id" dirty on each set, even when the value is the same.
				MarkDirty("Id");
			}

		}
		
		[DontObfuscate()]
		private static bool __marshalByValue = true;
		[DontObfuscate()]
		private static string __marshalByValueAlias = "ToggleViewEventArgsDetail";
    
	}
}
