using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Services;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	[DontHide]
	[DontObfuscate]
	public class WebPivotDimensionStrategyDescription : Description
	{
		/// <exclude/>
		public virtual string Type { get { return "WebPivotDimensionStrategy"; } }

		/// <exclude/>
		public WebPivotDimensionStrategyDescription() { }

	}
}
