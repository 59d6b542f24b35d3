/*
 * Keeps one adornment layer per AdornmentLayerInfo for an editor text area and shows those layers
 * as children of that area, ordered by each layer's positioning info. The constructor checks that
 * the text area, its document view and that view's syntax editor are present. It then calls
 * VerifyLayers, which creates the five built-in layers through AddLayerPrivate, and each goes
 * through AddAdornmentLayer. AddAdornmentLayer re-sorts every registered info with PositionSorter
 * and inserts the new layer at its sorted index among the children. The dictionary and the
 * children collection are shared state that the remove methods keep in step, and the Invalidate
 * methods ask registered layers for a new measure pass.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Synetors.Documents.Parsing;

namespace Synetors.Controls.Editors{

    internal class AdornmentLayersManager {
        #region Member Variables
        private Editors.Primitives.EditorDocumentViewTextArea _viewTextArea;
        private DocumentViewBase _documentView;
        private XamSyntaxEditor _syntaxEditor;

        /// <summary>
        /// Maps each layer info to its single layer; AddAdornmentLayer ignores a second layer whose
        /// info is already present.
        /// </summary>
        private Dictionary<AdornmentLayerInfo, Primitives.AdornmentLayer> _layers;
        #endregion Member Variables

        #region Constructors
        internal AdornmentLayersManager(Primitives.EditorDocumentViewTextArea viewTextArea) {
            CoreUtilities.ValidateNotNull(viewTextArea, "viewTextArea");
            CoreUtilities.ValidateNotNull(viewTextArea.DocumentView, "viewTextArea.DocumentView");
            CoreUtilities.ValidateNotNull(viewTextArea.DocumentView.SyntaxEditor, "viewTextArea.DocumentView.SyntaxEditor");

            _viewTextArea = viewTextArea;
            _documentView = viewTextArea.DocumentView;
            _syntaxEditor = viewTextArea.DocumentView.SyntaxEditor;
            // Runs last, after all three references are stored, because AddLayerPrivate passes
            // _documentView to each new layer.
            this.VerifyLayers();
        }
        #endregion Constructors

        #region Properties 

        #region Private Properties 

        #region Layers
        private Dictionary<AdornmentLayerInfo, Primitives.AdornmentLayer> Layers {
            get {
                // Created on first access; in practice the constructor's VerifyLayers call creates
                // it.
                if(_layers == null) {
                    _layers = new Dictionary<AdornmentLayerInfo, Primitives.AdornmentLayer>(4);
                }
                return _layers;
            }
        }
        #endregion Layers

        #endregion Private Properties 

        #endregion Properties

        #region Methods

        #region Internal Methods 

        #region AddAdornmentLayer

        /// <summary>
        /// Adds the layer and positions it among the text area's children based on the sorted
        /// positioning info of the registered layers.
        /// </summary>
        internal void AddAdornmentLayer(Primitives.AdornmentLayer adornmentLayerToAdd) {
            // A duplicate info leaves both the dictionary and the children unchanged, so the first
            // layer registered for an info stays.
            if(!this.Layers.ContainsKey(adornmentLayerToAdd.AdornmentLayerInfo)) {
                this.Layers.Add(adornmentLayerToAdd.AdornmentLayerInfo, adornmentLayerToAdd);

                // Every registered info, including the new one, is sorted again so the new layer's
                // index reflects its place among all layers.
                List<ISupportPositioning> adornmentLayerInfoList = new List<ISupportPositioning>(Layers.Count);
                foreach (AdornmentLayerInfo info in Layers.Keys) {
                    adornmentLayerInfoList.Add(info);
                }

                bool exactMatch;
                PositionSorter.Sort(adornmentLayerInfoList, out exactMatch, null);

                // When the sort reports no exact match the error is only logged; insertion still
                // uses whatever order the sort produced.
                if (!exactMatch)
                {
                    SyntaxEditorUtilities.LogDebuggerError(
                        SyntaxEditorCoreErrorCode.InvalidISupportPositioningInfo_AdornmentLayers,
                        "Layout",
                        "Invalid ISupportPositioning info specified for one or more AdornmentLayers.  AdornmentLayer order will be undefined.");
                }

                UIElementCollection children = _viewTextArea.Children;
                int childrenCount = children.Count;

                // The sorted index is used directly as a child index, so it matches layer order
                // only while the area's children are the registered layers in that order. For
                // example, with three layers shown and the new one sorting to index 1, it is
                // inserted between the first and second children.
                int desiredIndex = adornmentLayerInfoList.IndexOf(adornmentLayerToAdd.AdornmentLayerInfo);
                if (desiredIndex > -1) {
                    // add to end if we weren't able to insert it in the correct position
                    if (desiredIndex >= childrenCount) {
                        children.Add(adornmentLayerToAdd);
                    } else {
                        children.Insert(desiredIndex, adornmentLayerToAdd);
                    }
                }
            }
        }

        #endregion AddAdornmentLayer

        #region GetAdornmentLayer
        /// <summary>
        /// Returns null when no layer is registered for the info.
        /// </summary>
        internal Primitives.AdornmentLayer GetAdornmentLayer(AdornmentLayerInfo adornmentLayerInfo) {
            if(this.Layers.ContainsKey(adornmentLayerInfo)) {
                return this.Layers[adornmentLayerInfo];
            }
            return null;
        }
        #endregion GetAdornmentLayer

        #region InvalidateAllLayers
        /// <summary>
        /// Informs all the layers they need to be updated.
        /// </summary>
        internal void InvalidateAllLayers() {
            foreach(Editors.Primitives.AdornmentLayer layer in this.Layers.Values) {
                // InvalidateMeasure only queues a new measure pass in WPF's layout system; the
                // layers update on the next layout, not during this loop.
                layer.InvalidateMeasure();
            }
        }
        #endregion InvalidateAllLayers

        #region InvalidateLayer

        internal void InvalidateLayer(AdornmentLayerInfo layerInfo)
        {
            if (this.Layers.ContainsKey(layerInfo))
            {
                // An info with no registered layer is ignored silently.
                this.Layers[layerInfo].InvalidateMeasure();
            }
        }

        #endregion InvalidateLayer  
        
        #region RemoveAdornmentLayer
        /// <summary>
        /// The visual child is removed along with its dictionary entry, so the same info can be
        /// added again and GetAdornmentLayer no longer returns this layer.
        /// </summary>
        internal void RemoveAdornmentLayer(Primitives.AdornmentLayer adornmentLayerToRemove) {
            AdornmentLayerInfo info = adornmentLayerToRemove.AdornmentLayerInfo;
            // The entry is dropped only when it maps to this same instance, so passing a different
            // layer object that shares an info leaves the registered layer in the dictionary,
            // while the passed object is still removed from the children below.
            if (this.Layers.ContainsKey(info) && this.Layers[info] == adornmentLayerToRemove)
                this.Layers.Remove(info);
            if (_viewTextArea.Children.Contains(adornmentLayerToRemove))
            {
                _viewTextArea.Children.Remove(adornmentLayerToRemove);
            }
        }
        #endregion RemoveAdornmentLayer

        #region RemoveAllAdornmentLayers
        /// <summary>
        /// All children of the text area are cleared along with the dictionary. Calling
        /// VerifyLayers afterwards therefore recreates the layers.
        /// </summary>
        internal void RemoveAllAdornmentLayers() {
            // Clears every child of the text area, whether or not it is a registered layer.
            _viewTextArea.Children.Clear();
            this.Layers.Clear();
        }
        #endregion RemoveAllAdornmentLayers

        #region VerifyLayers
        internal void VerifyLayers() {
            // Each missing built-in layer is created in this sequence; layers already present,
            // including any added earlier through AddAdornmentLayer with the same info, are left
            // alone. The final child order comes from the positioning sort, not from this
            // sequence.
            if(!this.Layers.ContainsKey(AdornmentLayerInfo.TextBackground)) {
                this.AddLayerPrivate(AdornmentLayerInfo.TextBackground);
            }

            if(!this.Layers.ContainsKey(AdornmentLayerInfo.Selection)) {
                this.AddLayerPrivate(AdornmentLayerInfo.Selection);
            }

            if(!this.Layers.ContainsKey(AdornmentLayerInfo.SyntaxError)) {
                this.AddLayerPrivate(AdornmentLayerInfo.SyntaxError);
            }

            if(!this.Layers.ContainsKey(AdornmentLayerInfo.TextForeground)) {
                this.AddLayerPrivate(AdornmentLayerInfo.TextForeground);
            }

            if(!this.Layers.ContainsKey(AdornmentLayerInfo.Caret)) {
                this.AddLayerPrivate(AdornmentLayerInfo.Caret);
            }
        }
        #endregion VerifyLayers 

        #endregion Internal Methods

        #region Private Methods

        #region AddLayerPrivate
        private void AddLayerPrivate(AdornmentLayerInfo layerInfo) {
            // Optimization - the text foreground layer uses a dedicated layer type.
            Primitives.AdornmentLayer layer;
            // The choice is made by the info's Key string, so any info whose Key equals this text
            // gets the text layer type.
            if (layerInfo.Key == "TextForeground")
                layer = new Primitives.TextAdornmentLayer(_documentView, layerInfo);
            else
                layer = new Primitives.AdornmentLayer(_documentView, layerInfo);

            this.AddAdornmentLayer(layer);
        }
        #endregion AddLayerPrivate


        #endregion Private Methods

        #endregion Methods


    }
}
