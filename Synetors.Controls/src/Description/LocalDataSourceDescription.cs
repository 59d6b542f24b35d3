/*
 * Describes a local data source by adding one data source reference string to
 * BaseDataSourceDescription. Its setter stores the value and calls MarkDirty with the property
 * name. Type overrides the base property to return the name under which
 * LocalDataSourceDescriptionMetadata registers this class.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class LocalDataSourceDescription : BaseDataSourceDescription
    { 

		private string  _dataSourceRef; 
       /// <summary>
       /// This is override rather than virtual, because the base class already declares Type.
       /// </summary>
       public override string Type
        {
            get
            {
                return "LocalDataSource";
            }
        }

        public LocalDataSourceDescription() 
        {
			
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("dataSourceRef")]
        public string DataSourceRef
        {
            get
            {
                return _dataSourceRef;
            }
            set
            {
                _dataSourceRef = value;
                MarkDirty("DataSourceRef");
            }
        }



    }
}
