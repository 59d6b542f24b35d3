/*
 * Description for pivot configuration change event arguments, holding one Detail description; Type
 * returns the key its metadata class registers under.
 */
using System;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[System.Runtime.CompilerServices.DontHide()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class WebPivotConfigurationChangeEventArgsDescription : Description
	{
		public virtual string Type
		{
			get { return "WebPivotConfigurationChangeEventArgs"; }
		}
		
		WebPivotConfigurationChangeDetailDescription _detail;
		[ClientName("detail")]
		public WebPivotConfigurationChangeDetailDescription Detail
		{
			get
			{
				return _detail;
			}
			set
			{
				_detail = value;
				// The dirty key "Detail" matches the property key in the metadata dictionary.
				this.MarkDirty("Detail");
			}
		}
		
		[System.Runtime.CompilerServices.DontObfuscate()]
		static bool __marshalByValue = true;
		
		[System.Runtime.CompilerServices.DontObfuscate()]
		static string __marshalByValueAlias = "PivotConfigurationChangeEventArgs";
	}
}
