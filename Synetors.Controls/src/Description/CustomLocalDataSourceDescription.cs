/*
 * Description object for a custom local data source; it adds only a Type name that matches its
 * registered key.
 */
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomLocalDataSourceDescription : Description
    {
        #region Properties
        public virtual string Type { get { return @"CustomLocalDataSource"; } }
        #endregion
    }
}
