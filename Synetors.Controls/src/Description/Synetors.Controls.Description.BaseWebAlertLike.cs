/*
 * Abstract base holding the open state, display time, keep-open flag, position and positioning
 * settings that alert-style descriptions share. Each setter stores its value and calls MarkDirty
 * with the C# property name. Only subclasses can be instantiated, and Type is virtual so each
 * subclass can return its own key.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using Synetors.Controls;
using Synetors.Controls.DescriptionBase;
using Synetors.Controls.Editors;
namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract class WebBaseAlertLikeDescription : Description
    {
        public virtual string Type { get { return "WebBaseAlertLike"; } }

        private bool _open;
        /// <summary>
        /// A double with no unit or range check: any value, including zero, negative or NaN, is
        /// stored and marked dirty as given.
        /// </summary>
        private double _displayTime;
        private bool _keepOpen;
        /// <summary>
        /// Position and Positioning are separate free strings; the setters accept any value,
        /// including null.
        /// </summary>
        private string _position;
        private string _positioning;

        [ClientName("open")]
        public bool Open
        {
            get { return _open; }
            set { _open = value; MarkDirty("Open"); }
        }

        [ClientName("displayTime")]
        public double DisplayTime
        {
            get { return _displayTime; }
            set { _displayTime = value; MarkDirty("DisplayTime"); }
        }

        [ClientName("keepOpen")]
        public bool KeepOpen
        {
            get { return _keepOpen; }
            set { _keepOpen = value; MarkDirty("KeepOpen"); }
        }

        [ClientName("position")]
        public string Position
        {
            get { return _position; }
            set { _position = value; MarkDirty("Position"); }
        }

        [ClientName("positioning")]
        public string Positioning
        {
            get { return _positioning; }
            set { _positioning = value; MarkDirty("Positioning"); }
        }
    }
}
