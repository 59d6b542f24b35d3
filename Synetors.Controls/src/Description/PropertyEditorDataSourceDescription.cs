/*
 * Holds the two settings of a property editor data source; each setter stores the value and calls
 * MarkDirty with the C# property name.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PropertyEditorDataSourceDescription : global::Synetors.Controls.Description.Description{
        
        private string _descriptionType;
        
        private string _contextRef;
        
        
        public virtual string Type {
            get {
                // Matches the key under which PropertyEditorDataSourceDescriptionMetadata
                // registers this type's factory and metadata.
                return "PropertyEditorDataSource";
            }
        }

        
        public PropertyEditorDataSourceDescription() {
        }
        
        
        [ClientNameAttribute("descriptionType")]
        public string DescriptionType {
            get {
                return _descriptionType;
            }
            set {
                _descriptionType = value; 
                MarkDirty("DescriptionType");
            }
        }
        
        
        /// <summary>
        /// Held as a string, although its metadata entry types it as a DataRef to an object.
        /// </summary>
        [ClientNameAttribute("contextRef")]
        public string ContextRef {
            get {
                return _contextRef;
            }
            set {
                _contextRef = value; 
                MarkDirty("ContextRef");
            }
        }
    }
}
