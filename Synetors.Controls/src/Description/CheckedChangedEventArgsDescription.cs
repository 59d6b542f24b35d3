/*
 * Describes the arguments of a checked-changed event as a Description object with three
 * properties, and registers that type with a TypeDescriptionContext. Register first calls
 * EnsureMetadata, which fills a shared static dictionary once and marks it seen on the context. It
 * then registers a factory lambda and that dictionary under "CheckedChangedEventArgs", the same
 * string the Type property returns.
 */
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
    /// XamCheckEditor_CheckedChangedEventArgs
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class CheckedChangedEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Type
        /// </summary>
        public virtual string Type 
        {
            get 
            {
                // This string equals the key used in
                // CheckedChangedEventArgsDescriptionMetadata.Register, so change both together.
                return "CheckedChangedEventArgs";
            }
        }
        
        /// <summary>
        /// Until a setter runs, these fields hold their defaults: 0, false and null.
        /// </summary>
        private int _index;
        private bool _isChecked;
        private string _primaryKeyRef;

        /// <summary>
        /// Constructor for creating a new CheckedChangedEventArgsDescription without an associated Component.
        /// </summary>
        public CheckedChangedEventArgsDescription() : base()
        {
            
        }
        
        #region Public properties
        /// <summary>
        /// Index
        /// </summary>
        [ClientName("index")]
        public int Index 
        { 
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                // MarkDirty receives the C# property name "Index", not the client name "index".
                // Each setter here calls it even when the new value equals the old one.
                MarkDirty("Index");
            }
        }
        /// <summary>
        /// IsChecked
        /// </summary>
        [ClientName("isChecked")]
        public bool IsChecked 
        { 
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                MarkDirty("IsChecked");
            }
        }
        /// <summary>
        /// PrimaryKeyRef
        /// </summary>
        [ClientName("primaryKeyRef")]
        public string PrimaryKeyRef 
        { 
            get
            {
                return _primaryKeyRef;
            }
            set
            {
                _primaryKeyRef = value;
                MarkDirty("PrimaryKeyRef");
            }
        }
        #endregion
        
    }
    
    /// <summary>
    /// CheckedChangedEventArgsDescriptionMetadata
    /// </summary>
    public class CheckedChangedEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Created on the first EnsureMetadata call and then shared by every context that this
        /// class registers with.
        /// </summary>
        static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The dictionary is created and filled only while the field is null, so FillMetadata
            // runs once and later calls reuse the same instance.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

		    // This check runs after the fill. A context that already reports this dictionary
		    // returns early and skips MarkSeen.
		    if (context.HasMetadata(_metadata))
		    {
			    return;
		    }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Keys are C# property names, the same strings the setters pass to MarkDirty. Values
            // are type descriptor strings.
            metadata["Index"] = "Number:int";

            metadata["IsChecked"] = "Boolean";

            // The parenthesized prefix holds comma-separated w and p entries, both naming
            // PrimaryKey, before the DataRef:object type.
            metadata["PrimaryKeyRef"] = "(w:PrimaryKey,p:PrimaryKey)DataRef:object";
        }

        /// <summary>
        /// Call when you need to ensure the CheckedChangedEventArgsDescriptionMetadata descriptions are created and registered with the context.
        /// </summary>
        /// <param name="context">The TypeDescriptionContext to use to register untyped Descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // These two calls run on every Register call, even when EnsureMetadata returned early
            // for a context that already had the metadata.
            context.RegisterDescriptionConstructor("CheckedChangedEventArgs", () => { return new CheckedChangedEventArgsDescription(); });
            context.Register("CheckedChangedEventArgs", _metadata);
        }
        
        
        /// <summary>
        ///  CheckedChangedEventArgsDescriptionMetadata
        /// </summary>
        public CheckedChangedEventArgsDescriptionMetadata() 
        {
        }
    }
}
