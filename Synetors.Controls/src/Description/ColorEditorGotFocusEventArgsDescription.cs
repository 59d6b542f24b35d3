using Synetors.Controls.Description;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Dynamic;
using Synetors.Shared.Serialization;
namespace Synetors.Controls.Description 
{
    /// <summary>
    /// ColorEditorGotFocusEventArgs
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ColorEditorGotFocusEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This must match the name given to RegisterDescriptionConstructor and to the
                // "@args" entries that refer to this type.
                return "ColorEditorGotFocusEventArgs";
            }
        }
        
        /// <summary>
        /// Constructor for creating a new ColorEditorGotFocusEventArgsDescription without an associated Component.
        /// </summary>
        public ColorEditorGotFocusEventArgsDescription() : base()
        {
            
        }
        
        #region Public properties
        #endregion
        
    }
    
    /// <summary>
    /// ColorEditorGotFocusEventArgsDescriptionMetadata
    /// </summary>
    public class ColorEditorGotFocusEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;
        
        /// <summary>
        /// This follows the same once-per-context pattern as the editor metadata. There are no
        /// nested types to register.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

		    if (context.HasMetadata(_metadata))
		    {
			    return;
		    }

            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// This is left empty because the args carry no properties, but the dictionary is still
        /// registered so the type name resolves.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        /// <summary>
        /// Call when you need to ensure the ColorEditorGotFocusEventArgsDescriptionMetadata descriptions are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ColorEditorGotFocusEventArgs", () => { return new ColorEditorGotFocusEventArgsDescription(); });
            context.Register("ColorEditorGotFocusEventArgs", _metadata);
        }
        
        
        /// <summary>
        ///  ColorEditorGotFocusEventArgsDescriptionMetadata
        /// </summary>
        public ColorEditorGotFocusEventArgsDescriptionMetadata() 
        {
        }
    }
}
