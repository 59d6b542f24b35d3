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
    /// ColorEditorPanel_Closed_EventArgs
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ColorEditorPanelClosedEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This must equal the key passed to RegisterDescriptionConstructor below.
                return "ColorEditorPanelClosedEventArgs";
            }
        }
        
        /// <summary>
        /// Constructor for creating a new ColorEditorPanelClosedEventArgsDescription without an associated Component.
        /// </summary>
        public ColorEditorPanelClosedEventArgsDescription() : base()
        {
            
        }
        
        #region Public properties
        #endregion
        
    }
    
    /// <summary>
    /// ColorEditorPanelClosedEventArgsDescriptionMetadata
    /// </summary>
    public class ColorEditorPanelClosedEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;
        
        /// <summary>
        /// This uses the same once-per-context guard as the other metadata classes.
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
        /// This is left empty because the args type has no properties.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        /// <summary>
        /// Call when you need to ensure the ColorEditorPanelClosedEventArgsDescriptionMetadata descriptions are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ColorEditorPanelClosedEventArgs", () => { return new ColorEditorPanelClosedEventArgsDescription(); });
            context.Register("ColorEditorPanelClosedEventArgs", _metadata);
        }
        
        
        /// <summary>
        ///  ColorEditorPanelClosedEventArgsDescriptionMetadata
        /// </summary>
        public ColorEditorPanelClosedEventArgsDescriptionMetadata() 
        {
        }
    }
}
