/*
 * Empty description for a data-provider schema-changed event. It carries only its Type name and
 * has no properties to mark dirty.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataSourceDataProviderSchemaChangedEventArgsDescription : Description
	{
		public virtual string Type { get { return "DataSourceDataProviderSchemaChangedEventArgs"; } }

        public DataSourceDataProviderSchemaChangedEventArgsDescription()
        {
        }
	}
}
