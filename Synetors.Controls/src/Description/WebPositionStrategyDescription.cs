/*
 * Holds the settings value of a position strategy description.
 * WebPositionStrategyDescriptionMetadata registers a constructor for this class under the same
 * "WebPositionStrategy" key that Type returns. Each assignment to Settings stores the value and
 * then calls MarkDirty with "Settings".
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebPositionStrategyDescription : Description
	{
		#region Properties

		#region Type
		public virtual string Type { get { return "WebPositionStrategy"; } }
		#endregion Type

		#region Settings

		private WebPositionSettingsDescription _settings;

		/// <summary>
		/// [Type - WebPositionSettingsDescription] 
		/// </summary>
		[ClientName("settings")]
		public WebPositionSettingsDescription Settings
		{
			get { return _settings; }
			set
			{
				_settings = value;
				MarkDirty("Settings");
			}
		}
		#endregion Settings

		#endregion Properties

		#region Constructor

		public WebPositionStrategyDescription()
		{
		}

		#endregion Constructor
	}
}
