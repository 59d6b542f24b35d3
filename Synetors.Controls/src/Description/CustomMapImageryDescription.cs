/*
 * Describes custom map imagery on top of the geographic map imagery description, overriding Type
 * and adding one property, GetTileImageUriRef. The setter stores the value in a field and then
 * calls MarkDirty with the property name, which is also the key the metadata table uses for this
 * property.
 */
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomMapImageryDescription : Synetors.Controls.Description.GeographicMapImageryDescription
    {
        #region Members
        string _getTileImageUri = null;
        #endregion

        #region Properties
        public override string Type { get { return @"CustomMapImagery"; } }

        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("getTileImageUriRef")]
        public string GetTileImageUriRef
        {
            get { return this._getTileImageUri; }
            set 
            {
                this._getTileImageUri = value;

                MarkDirty("GetTileImageUriRef");
            }
        }

        #endregion
    }
}
