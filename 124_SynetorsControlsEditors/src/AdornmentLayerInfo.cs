using System;
using System.Collections.Generic;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Represents class used to manage information about the layer to be identified.
    /// </summary>
    public class AdornmentLayerInfo : ISupportPositioning
    {
        #region Member Variables

        private static AdornmentLayerInfo s_adornmentLayerInfo_TextBackground = null;
        private static AdornmentLayerInfo s_adornmentLayerInfo_Selection = null;
        private static AdornmentLayerInfo s_adornmentLayerInfo_SyntaxError = null;
        private static AdornmentLayerInfo s_adornmentLayerInfo_TextForeground = null;
        private static AdornmentLayerInfo s_adornmentLayerInfo_Caret = null;

        private string _key;
        /// <summary>
        /// Ordering constraints relative to other layers, held as keys rather than instances so a
        /// layer can name one built elsewhere.
        /// </summary>
        private IEnumerable<string> _beforeKeys;
        private IEnumerable<string> _afterKeys;

        #endregion Member Variables


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdornmentLayerInfo"/> class.
        /// </summary>
        /// <param name="key">The key used to identify this layer object.</param>
        /// <param name="beforeKeys">The keys for the layers before this layer.</param>
        /// <param name="afterKeys">The keys for the layers after this layer.</param>
        public AdornmentLayerInfo(string key, IEnumerable<string> beforeKeys, IEnumerable<string> afterKeys )
        {
            // Only the key is validated; beforeKeys and afterKeys are stored by reference without
            // any check.
            Synetors.CoreUtilities.ValidateNotEmpty( key, "key" );
            this._key = key;
            this._beforeKeys = beforeKeys;
            this._afterKeys = afterKeys;
        }

        /// <summary>
        /// Builds the five built-in layers as one chain in which each names only its immediate
        /// neighbours: TextBackground, Selection, SyntaxError, TextForeground, Caret. Before lists
        /// the next layer in that chain and After the previous one; the two ends get empty arrays,
        /// not null.
        /// </summary>
        static AdornmentLayerInfo()
        {
            s_adornmentLayerInfo_TextBackground = new AdornmentLayerInfo(AdornmentLayerKeys.TextBackgroundLayer, new string[] { AdornmentLayerKeys.SelectionLayer }, new string[] { });
            s_adornmentLayerInfo_Selection = new AdornmentLayerInfo(AdornmentLayerKeys.SelectionLayer, new string[] { AdornmentLayerKeys.SyntaxErrorLayer }, new string[] { AdornmentLayerKeys.TextBackgroundLayer });
            s_adornmentLayerInfo_SyntaxError = new AdornmentLayerInfo(AdornmentLayerKeys.SyntaxErrorLayer, new string[] { AdornmentLayerKeys.TextForegroundLayer }, new string[] { AdornmentLayerKeys.SelectionLayer });
            s_adornmentLayerInfo_TextForeground = new AdornmentLayerInfo(AdornmentLayerKeys.TextForegroundLayer, new string[] { AdornmentLayerKeys.CaretLayer }, new string[] { AdornmentLayerKeys.SyntaxErrorLayer });
            s_adornmentLayerInfo_Caret = new AdornmentLayerInfo(AdornmentLayerKeys.CaretLayer, new string[] { }, new string[] { AdornmentLayerKeys.TextForegroundLayer });
        }

        #endregion Constructor

        #region Public Properties

        #region TextBackground

        /// <summary>
        /// Gets the adornment layer on top of which text background will be rendered.
        /// </summary>
        public static AdornmentLayerInfo TextBackground
        {
            get
            {
                // Returns the instance built in the static constructor; these properties never
                // create a new object.
                return s_adornmentLayerInfo_TextBackground;
            }
        }

        #endregion TextBackground

        #region Selection

        /// <summary>
        /// Gets the adornment layer on top of which selection will be rendered.
        /// </summary>
        public static AdornmentLayerInfo Selection
        {
            get
            {
                return s_adornmentLayerInfo_Selection;
            }
        }

        #endregion Selection

        #region SyntaxError

        /// <summary>
        /// Gets the adornment layer on top of which syntax error will be rendered.
        /// </summary>
        public static AdornmentLayerInfo SyntaxError
        {
            get
            {
                return s_adornmentLayerInfo_SyntaxError;
            }
        }

        #endregion SyntaxError

        #region TextForeground

        /// <summary>
        /// Gets the adornment layer on top of which text foreground will be rendered.
        /// </summary>
        public static AdornmentLayerInfo TextForeground
        {
            get
            {
                return s_adornmentLayerInfo_TextForeground;
            }
        }

        #endregion TextForeground

        #region Caret

        /// <summary>
        /// Gets the adornment layer on top of which caret will be rendered.
        /// </summary>
        public static AdornmentLayerInfo Caret
        {
            get
            {
                return s_adornmentLayerInfo_Caret;
            }
        }

        #endregion Caret

        #region After

        /// <summary>
        /// Gets the keys for the layers after this layer.
        /// </summary>
        public IEnumerable<string> After
        {
            get
            {
                // Returns the sequence passed to the constructor, not a copy.
                return this._afterKeys;
            }
        }

        #endregion After

        #region Before

        /// <summary>
        /// Gets the keys for the layers before this layer.
        /// </summary>
        public IEnumerable<string> Before
        {
            get
            {
                return this._beforeKeys;
            }
        }

        #endregion Before

        #region Key

        /// <summary>
        /// Gets the key used to identify this layer object.
        /// </summary>
        public string Key
        {
            get
            {
                return this._key;
            }
        }

        #endregion Key

        #endregion Public Properties
    }
}
