namespace Synetors.Controls.Editors
{
	#region Using Directives

	using System;
	using System.Collections.Generic;

	#endregion // Using Directives

    /// <summary>
    /// Describes an adornment layer that can be added to an <see cref="XamSyntaxEditor"/>.
    /// </summary>
    public class AdornmentLayerInfo : ISupportPositioning
	{
		#region Private Members

        /// <summary>
        /// These defaults are cached per thread. Each thread that reads a property gets its own
        /// instance, because WPF layers are tied to a thread.
        /// </summary>
        [ThreadStatic]
        private static AdornmentLayerInfo s_adornmentLayerInfo_TextBackground;

        [ThreadStatic]
        private static AdornmentLayerInfo s_adornmentLayerInfo_Selection;

        [ThreadStatic]
        private static AdornmentLayerInfo s_adornmentLayerInfo_SyntaxError;

        [ThreadStatic]
        private static AdornmentLayerInfo s_adornmentLayerInfo_TextForeground;

        [ThreadStatic]
        private static AdornmentLayerInfo s_adornmentLayerInfo_Caret;

        /// <summary>
        /// The key must not be empty; it is the name used to find the layer and to place other
        /// layers before or after it.
        /// </summary>
        private string _key;
        /// <summary>
        /// The before and after lists may be null. The built-in layers use empty arrays instead.
        /// </summary>
        private IEnumerable<string> _beforeKeys;
        private IEnumerable<string> _afterKeys;

		#endregion // Private Members

		#region Constructor

		// Constructor
        /// <summary>
        /// Instantiates a new instance of the AdornmentLayerInfo class.
        /// </summary>
        /// <param name="key">The key for the layer, which is used to find the AdornmentLayer by key.</param>
        /// <param name="beforeKeys">Lists the layers that the new layer should be placed before in the Z order, or null.</param>
        /// <param name="afterKeys">Lists the layers that the new layer should be placed after in the Z order, or null.</param>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> It is not possible to use both the <paramref name="beforeKeys"/> and <paramref name="afterKeys"/> to place the
        /// layers relative to two or more existing layers.
        /// </para>
        /// </remarks>
        public AdornmentLayerInfo( 
            string key, 
            IEnumerable<string> beforeKeys,
            IEnumerable<string> afterKeys )
		{
			Synetors.CoreUtilities.ValidateNotEmpty( key, "key" );

            _key = key;
            _beforeKeys = beforeKeys;
            _afterKeys = afterKeys;
		}

		#endregion // Constructor

        #region Base class overrides

        #region Public Members

        #region Static

        #region TextBackground Property
        /// <summary>
        /// Returns an AdornmentInfo used to describe the TextBackground layer.
        /// </summary>
        public static AdornmentLayerInfo TextBackground
        {
            get
            {
                // The default layers form a fixed bottom-to-top order: TextBackground, Selection,
                // SyntaxError, TextForeground, Caret. Each layer names its neighbours, so adding a
                // layer between two of them means updating both neighbours.
                if (s_adornmentLayerInfo_TextBackground == null)
                {
                    // This is the bottom layer, so it has no "after" keys. The current-line
                    // highlight is drawn here, underneath the selection.
                    s_adornmentLayerInfo_TextBackground = new AdornmentLayerInfo(
                        AdornmentLayerKeys.TextBackgroundLayer,
                        new string[] { AdornmentLayerKeys.SelectionLayer },
                        new string[0] );
                }

                return s_adornmentLayerInfo_TextBackground;
            } 
        }
        #endregion // TextBackground

        #region Selection Property
        /// <summary>
        /// Returns an AdornmentInfo used to describe the Selection layer.
        /// </summary>
        public static AdornmentLayerInfo Selection
        {
            get
            {
                if (s_adornmentLayerInfo_Selection == null)
                {
                    s_adornmentLayerInfo_Selection = new AdornmentLayerInfo(
                        AdornmentLayerKeys.SelectionLayer,
                        new string[] { AdornmentLayerKeys.SyntaxErrorLayer },
                        new string[] { AdornmentLayerKeys.TextBackgroundLayer } );
                }

                return s_adornmentLayerInfo_Selection;
            }
        }
        #endregion // Selection

        #region SyntaxError Property
        /// <summary>
        /// Returns an AdornmentInfo used to describe the SyntaxError layer.
        /// </summary>
        public static AdornmentLayerInfo SyntaxError
        {
            get
            {
                if (s_adornmentLayerInfo_SyntaxError == null)
                {
                    s_adornmentLayerInfo_SyntaxError = new AdornmentLayerInfo(
                        AdornmentLayerKeys.SyntaxErrorLayer,
                        new string[] { AdornmentLayerKeys.TextForegroundLayer },
                        new string[] { AdornmentLayerKeys.SelectionLayer } );
                }

                return s_adornmentLayerInfo_SyntaxError;
            }
        }
        #endregion // SyntaxError

        #region TextForeground Property
        /// <summary>
        /// Returns an AdornmentInfo used to describe the TextForeground layer.
        /// </summary>
        public static AdornmentLayerInfo TextForeground
        {
            get
            {
                if (s_adornmentLayerInfo_TextForeground == null)
                {
                    s_adornmentLayerInfo_TextForeground = new AdornmentLayerInfo(
                        AdornmentLayerKeys.TextForegroundLayer,
                        new string[] { AdornmentLayerKeys.CaretLayer },
                        new string[] { AdornmentLayerKeys.SyntaxErrorLayer } );
                }

                return s_adornmentLayerInfo_TextForeground;
            }
        }
        #endregion // TextForeground

        #region Caret Property
        /// <summary>
        /// Returns an AdornmentInfo used to describe the Caret layer.
        /// </summary>
        public static AdornmentLayerInfo Caret
        {
            get
            {
                if (s_adornmentLayerInfo_Caret == null)
                {
                    // This is the top layer, so nothing is placed before it and the caret is drawn
                    // over the text.
                    s_adornmentLayerInfo_Caret = new AdornmentLayerInfo(
                        AdornmentLayerKeys.CaretLayer,
                        new string[0],
                        new string[] { AdornmentLayerKeys.TextForegroundLayer } );
                }

                return s_adornmentLayerInfo_Caret;
            }
        }
        #endregion // Caret

        #endregion // Static

        #region After

        /// <summary>
        /// Returns a list of keys that the layer should be placed after in the Z-Order.
        /// </summary>
        public IEnumerable<string> After
        {
            get { return _afterKeys; }
        }
        #endregion // After

        #region Before
        /// <summary>
        /// Returns a list of keys that the layer should be placed before in the Z-Order.
        /// </summary>
        public IEnumerable<string> Before
        {
            get { return _beforeKeys; }
        }
        #endregion // Before

        #region Key
        /// <summary>
        /// Returns the key that identifies the layer.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }
        #endregion // Key

        #endregion // Public Members 

        #endregion // Base class overrides
	}
}
