/*
 * Description of a pivot configuration change detail that carries a single Configuration value.
 * Type returns the key its metadata class registers under.
 */
using System;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[System.Runtime.CompilerServices.DontHide()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class WebPivotConfigurationChangeDetailDescription : Description
	{
		public virtual string Type
		{
			get { return "WebPivotConfigurationChangeDetail"; }
		}
		
		WebPivotConfigurationDescription _configuration;
		[ClientName("configuration")]
		public WebPivotConfigurationDescription Configuration
		{
			get
			{
				return _configuration;
			}
			set
			{
				_configuration = value;
				// The dirty key "Configuration" is the same key the metadata class declares for
				// this property, so the two names correspond.
				this.MarkDirty("Configuration");
			}
		}
		
		[System.Runtime.CompilerServices.DontObfuscate()]
		static bool __marshalByValue = true;
		
		[System.Runtime.CompilerServices.DontObfuscate()]
		static string __marshalByValueAlias = "PivotConfigurationChangeDetail";
	}
}
