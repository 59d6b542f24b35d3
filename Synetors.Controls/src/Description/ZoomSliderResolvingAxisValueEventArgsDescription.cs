/*
 * Describes the arguments of a zoom slider event that resolves an axis value: a double position
 * and a string value reference, each marked dirty when set. The class derives directly from
 * Description and declares Type as virtual. Its metadata fill starts from an empty dictionary with
 * no base entries. Register registers no base metadata, only this type's constructor and
 * dictionary under its type name, and no module class wraps the registration.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ZoomSliderResolvingAxisValueEventArgsDescription : Description
    {
        
        private double _position;
        
        private string _valueRef;
        
        /// <summary>
        /// Type is never marked dirty, yet the tree builder still emits it because it includes any
        /// property named type.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "ZoomSliderResolvingAxisValueEventArgs";
            }
        }
        
        [ClientNameAttribute("position")]
        public double Position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
                this.MarkDirty("Position");
            }
        }
        
        [ClientNameAttribute("valueRef")]
        public string ValueRef
        {
            get
            {
                return this._valueRef;
            }
            set
            {
                this._valueRef = value;
                this.MarkDirty("ValueRef");
            }
        }
    }
    public class ZoomSliderResolvingAxisValueEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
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
        
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // These two entries make up the whole dictionary, since no base FillMetadata is called
            // first.
            metadata["Position"] = "Number:double";
            metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            // EnsureMetadata must run before context.Register so that _metadata is created before
            // it is passed in.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ZoomSliderResolvingAxisValueEventArgs", () => new ZoomSliderResolvingAxisValueEventArgsDescription());
            context.Register("ZoomSliderResolvingAxisValueEventArgs", _metadata);
        }
        
        static ZoomSliderResolvingAxisValueEventArgsDescriptionMetadata()
        {
        }
    }
}
