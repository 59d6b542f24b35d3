/*
 * Keeps track of the styles met while reading RTF, both by their numeric RTF id and by their
 * string Id, and resolves links between styles. A link names its target by numeric id; when that
 * id is not registered yet, the link is queued under it. VerifyStyleLinks, called once styles are
 * known, applies queued links whose targets now exist and leaves the rest queued. Count and the
 * indexer use only the numeric map.
 */
using System.Collections.Generic;
using Synetors.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Used to maintain the list of styles that have been encountered while
    /// interpreting the RTF model.
    /// </summary>
    internal class StyleTable
    {
        #region Private members

        /// <summary>
        /// Key is the target's numeric id; the value lists every source style and link kind waiting
        /// for that target, so several sources can wait on one id.
        /// </summary>
        private readonly Dictionary<int, List<System.Tuple<RichTextStyleBase, StyleLinkKind>>> _delayedStyleLinks = new Dictionary<int, List<System.Tuple<RichTextStyleBase, StyleLinkKind>>>();
        /// <summary>
        /// Filled only by the string overload of SetStyleId, so a style whose Id came from a number
        /// has no entry here.
        /// </summary>
        private readonly Dictionary<string, RichTextStyleBase> _stylesByRtdId = new Dictionary<string, RichTextStyleBase>();
        /// <summary>
        /// Entries are added or replaced but never removed here; a later style with the same number
        /// replaces the earlier one.
        /// </summary>
        private readonly Dictionary<int, RichTextStyleBase> _stylesByRtfId = new Dictionary<int, RichTextStyleBase>();

        #endregion Private members

        #region Public methods

        /// <summary>
        /// Gives null both for an unknown id and for a registered style whose Id is null; the type
        /// argument plays no part in the lookup.
        /// </summary>
        public string GetStyleId<T>(int rtfStyleId)
            where T : RichTextStyleBase
        {
            RichTextStyleBase style;
            if (!this._stylesByRtfId.TryGetValue(rtfStyleId, out style))
                return null;

            return style.Id;
        }

        /// <summary>
        /// Example: id 3 maps 3 to the style and sets its Id to "3", removing any old Id from the
        /// string map without adding "3".
        /// </summary>
        public void SetStyleId(RichTextStyleBase style, int id)
        {
            this._stylesByRtfId[id] = style;
            this.SetStyleId(style, id.ToString(), false);
        }

        public void SetStyleId(RichTextStyleBase style, string id)
        {
            this.SetStyleId(style, id, true);
        }

        /// <summary>
        /// Removing the old Id first keeps the string map free of stale keys when an Id changes; a
        /// null id only clears.
        /// </summary>
        private void SetStyleId(RichTextStyleBase style, string id, bool addToIdMap)
        {
            if (style.Id != null)
                this._stylesByRtdId.Remove(style.Id);

            style.Id = id;

            if (addToIdMap && id != null)
                this._stylesByRtdId[id] = style;
        }

        /// <summary>
        /// Links at once when the target already has an Id, otherwise queues the link.
        /// </summary>
        public void SetStyleLink(RichTextStyleBase sourceStyle, int targetStyleRtfId, StyleLinkKind kind)
        {
            string targetStyleId = this.GetStyleId<RichTextStyleBase>(targetStyleRtfId);
            if (targetStyleId == null)
            {
                List<System.Tuple<RichTextStyleBase, StyleLinkKind>> delayedStyleLinks;
                if (!this._delayedStyleLinks.TryGetValue(targetStyleRtfId, out delayedStyleLinks))
                {
                    delayedStyleLinks = new List<System.Tuple<RichTextStyleBase, StyleLinkKind>>();
                    this._delayedStyleLinks.Add(targetStyleRtfId, delayedStyleLinks);
                }

                delayedStyleLinks.Add(new System.Tuple<RichTextStyleBase, StyleLinkKind>(sourceStyle, kind));
            }
            else
            {
                this.SetStyleLink(sourceStyle, targetStyleId, kind);
            }
        }

        /// <summary>
        /// BasedOn and LinkedStyle store the target's string Id. NextParagraphStyle applies only to
        /// paragraph styles; for a table style pointing at another style a debugger error is logged
        /// and nothing is set.
        /// </summary>
        private void SetStyleLink(RichTextStyleBase sourceStyle, string targetStyleId, StyleLinkKind kind)
        {
            switch (kind)
            {
                case StyleLinkKind.BasedOn:
                    sourceStyle.BasedOn = targetStyleId;
                    break;
                case StyleLinkKind.LinkedStyle:
                    sourceStyle.LinkedStyle = targetStyleId;
                    break;
                case StyleLinkKind.NextParagraphStyle:
                    ParagraphStyle paraStyle = sourceStyle as ParagraphStyle;
                    if (paraStyle != null)
                        paraStyle.NextParagraphStyleId = targetStyleId;
                    else
                    {
						if (sourceStyle is TableStyle && sourceStyle.Id != targetStyleId)
						{
							RtfUtilities.LogDebuggerError("We are not expecting the table style have another style as the next one.", 40, "Global");
						}
                    }
                    break;
            }
        }

        /// <summary>
        /// Removal waits until the loop ends because the dictionary cannot change while it is
        /// enumerated.
        /// </summary>
        public void VerifyStyleLinks()
        {
            List<int> linksToRemove = null;
            foreach (KeyValuePair<int, List<System.Tuple<RichTextStyleBase, StyleLinkKind>>> pair in this._delayedStyleLinks)
            {
                int targetStyleRtfId = pair.Key;

                string targetStyleId = this.GetStyleId<RichTextStyleBase>(targetStyleRtfId);
                if (targetStyleId != null)
                {
                    if (linksToRemove == null)
                        linksToRemove = new List<int>();

                    linksToRemove.Add(targetStyleRtfId);

                    List<System.Tuple<RichTextStyleBase, StyleLinkKind>> links = pair.Value;
                    foreach (System.Tuple<RichTextStyleBase, StyleLinkKind> link in links)
                        this.SetStyleLink(link.Item1, targetStyleId, link.Item2);
                }
            }

            if (linksToRemove != null)
            {
                foreach (int linkToRemove in linksToRemove)
                    this._delayedStyleLinks.Remove(linkToRemove);
            }
        }

        #endregion Public methods

        #region Public properties

        public int Count
        {
            get { return this._stylesByRtfId.Count; }
        }

        /// <summary>
        /// Gives null for an unknown id instead of throwing.
        /// </summary>
        public RichTextStyleBase this[int id]
        {
            get 
            {
                RichTextStyleBase existingStyle;
                this._stylesByRtfId.TryGetValue(id, out existingStyle);
                return existingStyle;
            }
        }

        #endregion Public properties
    }
}
