/*
 * Keeps styles found in an RTF style sheet, indexed by RTF style number and by their string Id,
 * and wires style links such as BasedOn to them. A link whose target number is not yet known is
 * queued under that number. Later calls to VerifyStyleLinks apply the queued links once their
 * targets are registered.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
    internal class StyleTable
    {
        /// <summary>
        /// Keyed by target RTF style number; each list holds the source styles and link kinds still
        /// waiting for that target.
        /// </summary>
        readonly Dictionary<Int32, List<Tuple<RichTextStyleBase, StyleLinkKind>>> _delayedStyleLinks;
        /// <summary>
        /// Filled only through the string overload of SetStyleId. Styles whose Id came from a
        /// number are not in it.
        /// </summary>
        readonly Dictionary<String, RichTextStyleBase> _stylesByRtdId;
        /// <summary>
        /// Count and the indexer read this map; a later style with the same number replaces the
        /// earlier one.
        /// </summary>
        readonly Dictionary<Int32, RichTextStyleBase> _stylesByRtfId;

        public StyleTable()
        {
            _delayedStyleLinks = new Dictionary<Int32, List<Tuple<RichTextStyleBase, StyleLinkKind>>>();
            _stylesByRtdId = new Dictionary<string, RichTextStyleBase>();
            _stylesByRtfId = new Dictionary<int, RichTextStyleBase>();
        }

        /// <summary>
        /// Reads Id at call time, so a style renamed after registration (for example given a
        /// GUID-based Id) returns its new Id. Returns null for an unknown number.
        /// </summary>
        public String GetStyleId<T>(Int32 rtfStyleId)
            where T : RichTextStyleBase
        {
            RichTextStyleBase currentStyle;
            if (!_stylesByRtfId.TryGetValue(rtfStyleId, out currentStyle))
                return null;

            return currentStyle.Id;
        }

        /// <summary>
        /// For example, number 5 stores the style under 5 and sets its Id to "5", without adding
        /// "5" to the string map.
        /// </summary>
        public void SetStyleId(RichTextStyleBase style, int id)
        {
            _stylesByRtfId[id] = style;
            this.SetStyleId(style, id.ToString(), addToIdMap: false);
        }

        public void SetStyleId(RichTextStyleBase style, String id)
        {
            this.SetStyleId(style, id, addToIdMap: true);
        }

        /// <summary>
        /// The old Id is removed from the string map before reassigning, so the map keeps no stale
        /// key for this style. A null id clears Id and adds nothing.
        /// </summary>
        private void SetStyleId(RichTextStyleBase style, String id, bool addToIdMap)
        {
            if (style.Id != null)
                _stylesByRtdId.Remove(style.Id);

            style.Id = id;

            if (addToIdMap && id != null)
                _stylesByRtdId[id] = style;
        }

        /// <summary>
        /// Queues the link when the target number is unregistered or its Id is null. For example,
        /// style 3 based on style 10, where 10 is defined later, waits under key 10.
        /// </summary>
        public void SetStyleLink(RichTextStyleBase sourceStyle, Int32 targetStyleRtfId, StyleLinkKind kind)
        {
            String targetStyleId = GetStyleId<RichTextStyleBase>(targetStyleRtfId);
            if (targetStyleId == null)
            {
                List<Tuple<RichTextStyleBase, StyleLinkKind>> delayedLinks;
                if (!_delayedStyleLinks.TryGetValue(targetStyleRtfId, out delayedLinks))
                {
                    delayedLinks = new List<Tuple<RichTextStyleBase, StyleLinkKind>>();
                    _delayedStyleLinks.Add(targetStyleRtfId, delayedLinks);
                }

                delayedLinks.Add(new Tuple<RichTextStyleBase, StyleLinkKind>(sourceStyle, kind));
                return;
            }

            this.SetStyleLink(sourceStyle, targetStyleId, kind);
        }

        /// <summary>
        /// NextParagraphStyle is stored only on paragraph styles; a table style pointing at another
        /// style only logs, and any other style type or unknown kind is ignored.
        /// </summary>
        private void SetStyleLink(RichTextStyleBase sourceStyle, String targetStyleId, StyleLinkKind kind)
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
                    var sourceStyleAsParagraph = sourceStyle as ParagraphStyle;
                    if (sourceStyleAsParagraph != null)
                    {
                        sourceStyleAsParagraph.NextParagraphStyleId = targetStyleId;
                    }
                    else if (sourceStyle is TableStyle && sourceStyle.Id != targetStyleId)
                    {
                        RtfUtilities.LogDebuggerError("We are not expecting the table style have another style as the next one.", 40, "Global");
                    }
                    break;
            }
        }

        /// <summary>
        /// Resolved keys are gathered and removed after the loop because removing from a dictionary
        /// while enumerating it throws. Targets still unknown stay queued for a later call.
        /// </summary>
        public void VerifyStyleLinks()
        {
            List<Int32> resolvedEntries = null;

            foreach (var pair in _delayedStyleLinks)
            {
                Int32 rtfId = pair.Key;
                String targetStyleId = GetStyleId<RichTextStyleBase>(rtfId);
                if (targetStyleId == null)
                    continue;

                if (resolvedEntries == null)
                    resolvedEntries = new List<int>();

                resolvedEntries.Add(rtfId);

                var delayedEntries = pair.Value;
                foreach (var tuple in delayedEntries)
                    SetStyleLink(tuple.Item1, targetStyleId, tuple.Item2);
            }

            if (resolvedEntries != null)
            {
                foreach (var id in resolvedEntries)
                    _delayedStyleLinks.Remove(id);
            }
        }

        public Int32 Count { get { return _stylesByRtfId.Count; } }

        /// <summary>
        /// Returns null for an unknown number instead of throwing.
        /// </summary>
        public RichTextStyleBase this[Int32 id]
        {
            get
            {
                RichTextStyleBase result;
                _stylesByRtfId.TryGetValue(id, out result);
                return result;
            }
        }
    }
}
