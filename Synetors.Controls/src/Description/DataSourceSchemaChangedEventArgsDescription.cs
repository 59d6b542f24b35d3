/*
 * Empty description for a data-source schema-changed event, identified only by its Type string.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataSourceSchemaChangedEventArgsDescription : Description
	{
		public virtual string Type { get { return "DataSourceSchemaChangedEventArgs"; } }

        public DataSourceSchemaChangedEventArgsDescription()
        {
        }
	}
}
