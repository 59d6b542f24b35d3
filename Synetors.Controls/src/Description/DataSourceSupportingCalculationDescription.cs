/*
 * Empty description whose only member is its Type string, "DataSourceSupportingCalculation".
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataSourceSupportingCalculationDescription : Description
	{
		public virtual string Type { get { return "DataSourceSupportingCalculation"; } }

        public DataSourceSupportingCalculationDescription()
        {
        }
	}
}
