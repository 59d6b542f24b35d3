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
    /// ColorEditorLostFocusEventArgs
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ColorEditorLostFocusEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This must match the name used in RegisterDescriptionConstructor and in the
                // LostFocusRef "@args" entry.
                return "ColorEditorLostFocusEventArgs";
            }
        }
        
        /// <summary>
        /// Constructor for creating a new ColorEditorLostFocusEventArgsDescription without an associated Component.
        /// </summary>
        public ColorEditorLostFocusEventArgsDescription() : base()
        {
            
        }
        
        #region Public properties
        #endregion
        
    }
    
    /// <summary>
    /// ColorEditorLostFocusEventArgsDescriptionMetadata
    /// </summary>
    public class ColorEditorLostFocusEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;
        
        /// <summary>
        /// A context that already holds this metadata returns early, so repeat calls from different
        /// modules do no extra work.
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
        /// This is empty because the args type has no properties, yet the empty dictionary is still
        /// registered under the type name.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        /// <summary>
        /// Call when you need to ensure the ColorEditorLostFocusEventArgsDescriptionMetadata descriptions are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ColorEditorLostFocusEventArgs", () => { return new ColorEditorLostFocusEventArgsDescription(); });
            context.Register("ColorEditorLostFocusEventArgs", _metadata);
        }
        
        
        /// <summary>
        ///  ColorEditorLostFocusEventArgsDescriptionMetadata
        /// </summary>
        public ColorEditorLostFocusEventArgsDescriptionMetadata() 
        {
        }
    }
}
