/*
 * Describes the event arguments for errors found while parsing a dashboard tile filter string,
 * using two plain strings, PropertyName and Errors. Each setter stores the value and passes its
 * PascalCase name to MarkDirty, matching the keys in the companion metadata class.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileFilterStringErrorsParsingEventArgsDescription : Description
    {
        private string _propertyName;
        /// <summary>
        /// Errors is held as a single string. This class does no splitting or parsing of multiple
        /// errors.
        /// </summary>
        private string _errors;
        public virtual string Type
        {
            get {
                return "DashboardTileFilterStringErrorsParsingEventArgs";
            }
        }
        public DashboardTileFilterStringErrorsParsingEventArgsDescription()
        {
        }
        [System.Runtime.CompilerServices.ClientName("propertyName")]
        public string PropertyName
        {
            get {
                return this._propertyName;
            }
            set {
                this._propertyName = value;
                MarkDirty("PropertyName");
            }
        }
        [System.Runtime.CompilerServices.ClientName("errors")]
        public string Errors
        {
            get {
                return this._errors;
            }
            set {
                this._errors = value;
                MarkDirty("Errors");
            }
        }
    }
}
