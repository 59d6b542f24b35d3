using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Object used to configure WebButtonBase through Description infrastructure.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class WebButtonBaseDescription : Description
    {
        /// <summary>
        /// The class is abstract, and its metadata class registers no constructor for
        /// "WebButtonBase", so a context can only build derived descriptions.
        /// </summary>
        private string _displayType;
        private string _href;
        private string _download;
        private string _target;
        private string _rel;
        private bool _disabled;
        private string _command;
        private string _commandfor;
        private string _clicked;
        private string _focus;
        private string _blur;

        /// <summary>
        /// Gets the type of this description.
        /// </summary>
        public virtual string Type { get { return "WebButtonBase"; } }

        /// <summary>
        /// Creates and initializes an instance of WebButtonBaseDescription.
        /// </summary>
        public WebButtonBaseDescription()
        {
        }

        /// <summary>
        /// Gets or sets DisplayType.
        /// </summary>
        [ClientName("displayType")]
        public string DisplayType
        {
            get
            {
                return _displayType;
            }
            set
            {
                // Every setter marks the property dirty even when the value is unchanged. The name
                // passed matches the property name and the metadata key, so rename all three
                // together.
                _displayType = value;
                MarkDirty("DisplayType");
            }
        }

        /// <summary>
        /// Gets or sets Href.
        /// </summary>
        [ClientName("href")]
        public string Href
        {
            get
            {
                return _href;
            }
            set
            {
                _href = value;
                MarkDirty("Href");
            }
        }

        /// <summary>
        /// Gets or sets Download.
        /// </summary>
        [ClientName("download")]
        public string Download
        {
            get
            {
                return _download;
            }
            set
            {
                _download = value;
                MarkDirty("Download");
            }
        }

        /// <summary>
        /// Gets or sets Target.
        /// </summary>
        [ClientName("target")]
        public string Target
        {
            get
            {
                return _target;
            }
            set
            {
                // Setters accept null or any string without checks; allowed values such as _blank,
                // _parent, _self and _top exist only in the metadata.
                _target = value;
                MarkDirty("Target");
            }
        }

        /// <summary>
        /// Gets or sets Rel.
        /// </summary>
        [ClientName("rel")]
        public string Rel
        {
            get
            {
                return _rel;
            }
            set
            {
                _rel = value;
                MarkDirty("Rel");
            }
        }

        /// <summary>
        /// Gets or sets Disabled.
        /// </summary>
        [ClientName("disabled")]
        public bool Disabled
        {
            get
            {
                return _disabled;
            }
            set
            {
                // Disabled is a bool, so it defaults to false and, unlike the string properties,
                // can never be null.
                _disabled = value;
                MarkDirty("Disabled");
            }
        }

        /// <summary>
        /// Gets or sets Command.
        /// </summary>
        [ClientName("command")]
        public string Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
                MarkDirty("Command");
            }
        }

        /// <summary>
        /// Gets or sets Commandfor.
        /// </summary>
        [ClientName("commandfor")]
        public string Commandfor
        {
            get
            {
                return _commandfor;
            }
            set
            {
                // Commandfor keeps this exact casing in the property, the dirty name, the client
                // name and the metadata key.
                _commandfor = value;
                MarkDirty("Commandfor");
            }
        }

        /// <summary>
        /// Gets or sets Clicked.
        /// </summary>
        [ClientName("clickedRef")]
        [NativeProperty]
        public string ClickedRef
        {
            get
            {
                return _clicked;
            }
            set
            {
                // The field is named _clicked, but the dirty name and metadata key are ClickedRef,
                // which the metadata declares as an event reference taking VoidEventArgs.
                _clicked = value;
                MarkDirty("ClickedRef");
            }
        }

        /// <summary>
        /// Gets or sets Focus.
        /// </summary>
        [ClientName("focusRef")]
        [NativeProperty]
        public string FocusRef
        {
            get
            {
                return _focus;
            }
            set
            {
                _focus = value;
                MarkDirty("FocusRef");
            }
        }

        /// <summary>
        /// Gets or sets Blur.
        /// </summary>
        [ClientName("blurRef")]
        [NativeProperty]
        public string BlurRef
        {
            get
            {
                return _blur;
            }
            set
            {
                _blur = value;
                MarkDirty("BlurRef");
            }
        }
    }
}
