/*
 * Holds a tree of formatted text in which a document owns paragraphs, paragraphs and spans own
 * nested spans and runs, and every element carries a settings object whose flags record which font
 * properties it sets explicitly. Elements find their text by Start and Length offsets into the
 * document's Text buffer, so lookups and splits assume each child list is ordered by Start and
 * that a span's range covers its children. ResolveTextProperties copies unset properties down from
 * each parent, and SplitRuns cuts runs at range boundaries so that a range maps onto whole runs.
 * ForEachRun and GetUniformTextRunSettings then read or change those runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Stores optional font properties. _propertiesWithValues has a bit set for exactly those
    /// fields holding a non-default value; SetField and ClearIfEquals keep it in step, and Equals
    /// and GetHashCode rely on it.
    /// </summary>
    internal class IGFormattedTextSettings : IEquatable<IGFormattedTextSettings>
    {
        private System.Windows.Media.FontFamily _font;
        private bool? _bold;
        private double? _height;
        private bool? _italic;
        private bool? _strikeThrough;
        private FontSuperscriptSubscriptStyle? _superSubScript;
        private FontUnderlineStyle? _underlineStyle;
        private WorkbookColorInfo _foreground;
        private IGFormattedTextSettingsFlags _propertiesWithValues;

        public override bool Equals(object obj)
        {
            var cast = obj as IGFormattedTextSettings;
            return cast != null && Equals(cast);
        }

        /// <summary>
        /// Hashes only the flag set. Objects that are Equal always share flags, so this stays
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _propertiesWithValues.GetHashCode();
        }

        internal System.Windows.Media.FontFamily Font
        {
            get { return _font; }
            set { SetField(ref _font, value, IGFormattedTextSettingsFlags.Font); }
        }

        internal bool? Bold
        {
            get { return _bold; }
            set { SetField(ref _bold, value, IGFormattedTextSettingsFlags.Bold); }
        }

        internal double? Height
        {
            get { return _height; }
            set { SetField(ref _height, value, IGFormattedTextSettingsFlags.Height); }
        }

        internal IGFormattedTextSettingsFlags PropertiesWithValues { get { return _propertiesWithValues; } }

        internal bool? Italic
        {
            get { return _italic; }
            set { SetField(ref _italic, value, IGFormattedTextSettingsFlags.Italic); }
        }

        internal bool? StrikeThrough
        {
            get { return _strikeThrough; }
            set { SetField(ref _strikeThrough, value, IGFormattedTextSettingsFlags.StrikeThrough); }
        }

        internal FontSuperscriptSubscriptStyle? SuperSubScript
        {
            get { return _superSubScript; }
            set { SetField(ref _superSubScript, value, IGFormattedTextSettingsFlags.SuperSubScript); }
        }

        internal FontUnderlineStyle? UnderlineStyle
        {
            get { return _underlineStyle; }
            set { SetField(ref _underlineStyle, value, IGFormattedTextSettingsFlags.Underline); }
        }

        internal WorkbookColorInfo Foreground
        {
            get { return _foreground; }
            set { SetField(ref _foreground, value, IGFormattedTextSettingsFlags.Foreground); }
        }

        /// <summary>
        /// Keeps only the values that match other's. Each field that differs from other's,
        /// including a set value against other's null, is reset to its default and its flag is
        /// cleared.
        /// </summary>
        internal void ClearDifferingNonNullValues(IGFormattedTextSettings other)
        {
            ClearIfEquals(other, false);
        }

        private void ClearIfEquals(IGFormattedTextSettings other, bool equals)
        {
            ClearIfEquals(ref _font, other._font, equals, IGFormattedTextSettingsFlags.Font);
            ClearIfEquals(ref _bold, other._bold, equals, IGFormattedTextSettingsFlags.Bold);
            ClearIfEquals(ref _height, other._height, equals, IGFormattedTextSettingsFlags.Height);
            ClearIfEquals(ref _strikeThrough, other._strikeThrough, equals, IGFormattedTextSettingsFlags.StrikeThrough);
            ClearIfEquals(ref _italic, other._italic, equals, IGFormattedTextSettingsFlags.Italic);
            ClearIfEquals(ref _superSubScript, other._superSubScript, equals, IGFormattedTextSettingsFlags.SuperSubScript);
            ClearIfEquals(ref _underlineStyle, other._underlineStyle, equals, IGFormattedTextSettingsFlags.Underline);
            ClearIfEquals(ref _foreground, other._foreground, equals, IGFormattedTextSettingsFlags.Foreground);
        }

        /// <summary>
        /// Resets member and clears its flag when comparing it with other gives the wanted result:
        /// equals=true drops matching values and equals=false drops differing ones.
        /// </summary>
        private void ClearIfEquals<T>(ref T member, T other, bool equals, IGFormattedTextSettingsFlags property, IEqualityComparer<T> comparer = null)
        {
            if ((comparer ?? EqualityComparer<T>.Default).Equals(member, other) == equals)
            {
                _propertiesWithValues &= ~property;
                member = default(T);
            }
        }

        /// <summary>
        /// Drops every value equal to other's. Fields that are null on both sides were already
        /// unset, so in effect only shared explicit values are removed.
        /// </summary>
        internal void ClearMatchingNonNullValues(IGFormattedTextSettings other)
        {
            ClearIfEquals(other, true);
        }

        /// <summary>
        /// Compares the flag sets first as a cheap check, then the value fields with lifted !=,
        /// then font and foreground through object.Equals so that two nulls compare equal.
        /// </summary>
        public bool Equals(IGFormattedTextSettings other)
        {
            if (other._propertiesWithValues != _propertiesWithValues)
            {
                return false;
            }

            if (other._height != _height ||
                other._strikeThrough != _strikeThrough ||
                other._italic != _italic ||
                other._superSubScript != _superSubScript ||
                other._underlineStyle != _underlineStyle ||
                other._bold != _bold)
            {
                return false;
            }

            if (!Equals(other._font, _font))
            {
                return false;
            }

            if (!Equals(other._foreground, _foreground))
            {
                return false;
            }

            return true;
        }

        internal bool HasNonDefaultSettings()
        {
            return _propertiesWithValues != 0;
        }

        private bool HasProperty(IGFormattedTextSettingsFlags property)
        {
            return (property & _propertiesWithValues) != 0;
        }

        /// <summary>
        /// Fills each property this object leaves unset with source's value and leaves explicit
        /// values alone. Assignment goes through the setters, so copying a null keeps the flag
        /// clear. Example: this Bold=false with source Bold=true, Height=11 gives Bold=false,
        /// Height=11, since false counts as set.
        /// </summary>
        internal void InitializeDefaults(IGFormattedTextSettings source)
        {
            if (source._propertiesWithValues != 0)
            {
                if (!HasProperty(IGFormattedTextSettingsFlags.Font)) { Font = source.Font; }
                if (!HasProperty(IGFormattedTextSettingsFlags.Bold)) { Bold = source.Bold; }
                if (!HasProperty(IGFormattedTextSettingsFlags.Height)) { Height = source.Height; }
                if (!HasProperty(IGFormattedTextSettingsFlags.StrikeThrough)) { StrikeThrough = source.StrikeThrough; }
                if (!HasProperty(IGFormattedTextSettingsFlags.SuperSubScript)) { SuperSubScript = source.SuperSubScript; }
                if (!HasProperty(IGFormattedTextSettingsFlags.Underline)) { UnderlineStyle = source.UnderlineStyle; }
                if (!HasProperty(IGFormattedTextSettingsFlags.Italic)) { Italic = source.Italic; }
                if (!HasProperty(IGFormattedTextSettingsFlags.Foreground)) { Foreground = source.Foreground; }
            }
        }

        /// <summary>
        /// Stores value and sets the property's flag unless value equals default(T), which is null
        /// for the nullable fields, so assigning null unsets the property.
        /// </summary>
        private void SetField<T>(ref T member, T value, IGFormattedTextSettingsFlags property)
        {
            member = value;
            if (EqualityComparer<T>.Default.Equals(member, default(T)))
            {
                _propertiesWithValues &= ~property;
            }
            else
            {
                _propertiesWithValues |= property;
            }
        }
    }

    // Models a run of formatted text within a line of text
    internal class IGFormattedTextElement
    {
        // The starting position of the text element, in characters.
        internal int Start;

        // The length of the formatted text element, in characters.
        internal int Length;

        /// <summary>
        /// Half-open range test: Start=3, Length=4 contains 3 through 6 but not 7, and a
        /// zero-length element contains nothing.
        /// </summary>
        internal bool Contains(int index)
        {
            return Start <= index && index < Start + Length;
        }

        internal virtual bool HasNonDefaultSettings() { return TextSettings.HasNonDefaultSettings(); }

        /// <summary>
        /// Returns true as soon as any child reports non-default settings; an empty sequence gives
        /// false.
        /// </summary>
        internal static bool HasNonDefaultSettings<T>(IEnumerable<T> children)
            where T: IGFormattedTextElement
        {
            foreach (var child in children)
            {
                if (child.HasNonDefaultSettings())
                {
                    return true;
                }
            }

            return false;
        }

        // The text settings for the entire text element, defined for entities lower in
        // the hierarchy that do not override a setting.
        internal readonly IGFormattedTextSettings TextSettings = new IGFormattedTextSettings();
    }

    // Models a single run of formatted text within a line of text.
    internal sealed class IGFormattedTextRun :
        IGFormattedTextElement
    {
    }

    // This class is used to model a span of text that may have additional
    // settings specific to the entire span and which contain multiple formatted
    // text runs within it. A span can contain subordinate spans.
    internal class IGFormattedTextSpan :
        IGFormattedTextElement
    {
        // The subordinate formatted text elements that reside within this span.
        internal readonly List<IGFormattedTextElement> Children = new List<IGFormattedTextElement>();

        /// <summary>
        /// A span counts as non-default if it or any descendant sets a property.
        /// </summary>
        internal override bool HasNonDefaultSettings()
        {
            return base.HasNonDefaultSettings() || HasNonDefaultSettings(Children);
        }

        /// <summary>
        /// Follows last children downward while they are spans and returns the deepest such span,
        /// whose last child is not a span or which has no children.
        /// </summary>
        internal IGFormattedTextSpan GetLeafSpan()
        {
            if (Children.Count == 0)
            {
                return this;
            }

            var lastSpan = Children[Children.Count - 1] as IGFormattedTextSpan;
            if (lastSpan == null)
            {
                return this;
            }

            return lastSpan.GetLeafSpan();
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift unvisited items. Each child span is
        /// pruned before it is tested, so a span left empty by its own pruning is removed too; runs
        /// are never removed.
        /// </summary>
        internal void RemoveEmptySpans()
        {
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                var child = Children[i];
                var childSpan = child as IGFormattedTextSpan;
                if (childSpan != null)
                {
                    childSpan.RemoveEmptySpans();
                    if (childSpan.Children.Count == 0)
                    {
                        Children.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Cuts runs so that start and the inclusive end fall on run boundaries, recursing into
        /// child spans whose range holds either point. Elements lying wholly inside the range are
        /// left whole because they already line up.
        /// </summary>
        internal void SplitRuns(int start, int end)
        {
            for (int i = 0; i < Children.Count; i++)
            {
                var child = Children[i];
                if (child.Contains(start) ||
                    child.Contains(end))
                {
                    var childSpan = child as IGFormattedTextSpan;
                    if (childSpan != null)
                    {
                        childSpan.SplitRuns(start, end);
                    }
                    else
                    {
                        var childRun = child as IGFormattedTextRun;
                        if (childRun != null)
                        {
                            // The run begins before start, so it is shrunk to end just before
                            // start and the remainder is inserted right after it with a copy of
                            // the original's settings. i is advanced so the loop skips the new
                            // run, and childRun now names the remainder for the end check below.
                            if (childRun.Start < start)
                            {
                                var old = childRun.Length;
                                childRun.Length = start - childRun.Start;
                                childRun = new IGFormattedTextRun
                                        {
                                            Start = start,
                                            Length = old - childRun.Length,
                                        };
                                childRun.TextSettings.InitializeDefaults(child.TextSettings);
                                i++;
                                Children.Insert(i, childRun);
                            }

                            // The run extends past end, so it is trimmed to finish at end and the
                            // tail from end+1 is inserted. Example: a run at 2..9 split for 4..6
                            // becomes 2..3, 4..6 and 7..9, all carrying the original's settings.
                            if (end < childRun.Start + childRun.Length - 1)
                            {
                                var old = childRun.Length;
                                childRun.Length = end - childRun.Start + 1;
                                childRun = new IGFormattedTextRun
                                        {
                                            Start = end + 1,
                                            Length = old - childRun.Length,
                                        };
                                childRun.TextSettings.InitializeDefaults(child.TextSettings);
                                i++;
                                Children.Insert(i, childRun);
                            }
                        }
                    }
                }
            }
        }
    }

    // This class represents a formatted text paragraph.
    internal class IGFormattedTextParagraph :
        IGFormattedTextSpan
    {
        internal HorizontalTextAlignment? Alignment;

        /// <summary>
        /// A set Alignment also makes a paragraph non-default, even when no text property is set.
        /// </summary>
        internal override bool HasNonDefaultSettings()
        {
            if (base.HasNonDefaultSettings())
            {
                return true;
            }

            return Alignment.HasValue;
        }
    }

    // This class is used to model the rudimentary content of TextBlocks.
    internal class IGFormattedTextDocument :
        IGFormattedTextElement
    {
        // The paragraphs of the document.
        internal readonly List<IGFormattedTextParagraph> Children = new List<IGFormattedTextParagraph>();

        // The formatted text buffer. This is the actual text.
        internal readonly System.Text.StringBuilder Text = new StringBuilder();

        internal override bool HasNonDefaultSettings()
        {
            return base.HasNonDefaultSettings() || HasNonDefaultSettings(Children);
        }

        /// <summary>
        /// Returns the property values shared by every run in tree order, or null when there are no
        /// runs; paragraph and span settings are not merged in. The first run's settings are copied
        /// and each later run clears the values that differ. Example: runs with Bold=true,
        /// Italic=true and then Bold=true, Italic=null yield Bold=true only.
        /// </summary>
        internal IGFormattedTextSettings GetUniformTextRunSettings()
        {
            IGFormattedTextSettings settings = null;
            GetUniformTextRunSettingsImpl(ref settings, Children);
            return settings;
        }

        private void GetUniformTextRunSettingsImpl(ref IGFormattedTextSettings settings, IEnumerable<IGFormattedTextElement> children)
        {
            foreach (var child in children)
            {
                var childRun = child as IGFormattedTextRun;
                if (childRun != null)
                {
                    if (settings == null)
                    {
                        settings = new IGFormattedTextSettings();
                        settings.InitializeDefaults(childRun.TextSettings);
                    }
                    else
                    {
                        settings.ClearDifferingNonNullValues(childRun.TextSettings);
                    }
                }
                else
                {
                    var childSpan = child as IGFormattedTextSpan;
                    if (childSpan != null)
                    {
                        GetUniformTextRunSettingsImpl(ref settings, childSpan.Children);
                    }
                }
            }
        }

        /// <summary>
        /// Applies action to the document's settings and then, in pre-order, to every paragraph,
        /// span and run, parents before their children.
        /// </summary>
        internal void ForEachSettings(Action<IGFormattedTextSettings> action)
        {
            action(TextSettings);
            ForEachSettings(action, Children);
        }

        private static void ForEachSettings(Action<IGFormattedTextSettings> action, IEnumerable<IGFormattedTextElement> children)
        {
            foreach (var child in children)
            {
                action(child.TextSettings);
                var span = child as IGFormattedTextSpan;
                if (span != null)
                {
                    ForEachSettings(action, span.Children);
                }
            }
        }

        internal void ForEachRun(int start, int length, Action<IGFormattedTextRun> action)
        {
            ForEachRun(start, length, action, Children);
        }

        /// <summary>
        /// end is inclusive. In each child list, visiting starts at the child containing start and
        /// stops at the first child that begins after end; runs get the action and spans are
        /// searched with the same range. Example: runs 0..3, 4..7 and 8..11 with start=5, length=4
        /// give end=8, so the second and third runs are visited.
        /// </summary>
        private static void ForEachRun(int start, int length, Action<IGFormattedTextRun> action, IEnumerable<IGFormattedTextElement> children)
        {
            var foundInitial = false;
            var end = start + length - 1;
            foreach (var child in children)
            {
                if (!foundInitial && child.Contains(start))
                {
                    foundInitial = true;
                }

                if (foundInitial)
                {
                    if (end < child.Start)
                    {
                        return;
                    }

                    var childRun = child as IGFormattedTextRun;
                    if (childRun != null)
                    {
                        action(childRun);
                    }
                    else
                    {
                        var childSpan = child as IGFormattedTextSpan;
                        if (childSpan != null)
                        {
                            ForEachRun(start, length, action, childSpan.Children);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the last run of the last paragraph's leaf span and removes the same number of
        /// characters from the end of Text, so that run's text must sit at the end of the buffer.
        /// Empty Text is left untouched, and non-empty Text needs at least one paragraph.
        /// </summary>
        internal void RemoveTrailingCrLf()
        {
            var buffer = Text;
            var bIndex = buffer.Length;
            if (bIndex > 0)
            {
                // Empty spans are pruned first so that GetLeafSpan cannot stop at a nested span with
                // no children, which would make the last-child lookup fail.
                foreach (var paragraph in Children)
                {
                    paragraph.RemoveEmptySpans();
                }

                var spanContainingLastRun = Children[Children.Count - 1].GetLeafSpan();
                // A child is removed only when it is a run. If the leaf span is still empty or
                // ends in another element type, Text is left unchanged.
                if (spanContainingLastRun != null && spanContainingLastRun.Children.Count > 0)
                {
                    var lastChildRun = spanContainingLastRun.Children[spanContainingLastRun.Children.Count - 1] as IGFormattedTextRun;
                    if (lastChildRun != null)
                    {
                        spanContainingLastRun.Children.RemoveAt(spanContainingLastRun.Children.Count - 1);
                        buffer.Remove(bIndex - lastChildRun.Length, lastChildRun.Length);
                    }
                }
            }
        }

        internal void ResolveTextProperties()
        {
            ResolveTextProperties(Children, TextSettings);
        }

        /// <summary>
        /// Pre-order pass: each child fills its unset properties from its parent's settings, which
        /// are already resolved, before its own children inherit from it. Example: document
        /// Height=11 and run Bold=true give the run Bold=true, Height=11, even through a paragraph
        /// that sets nothing.
        /// </summary>
        private static void ResolveTextProperties(IEnumerable<IGFormattedTextElement> children, IGFormattedTextSettings defaultSettings)
        {
            foreach (var child in children)
            {
                child.TextSettings.InitializeDefaults(defaultSettings);
                if (child is IGFormattedTextSpan)
                {
                    ResolveTextProperties(((IGFormattedTextSpan)child).Children, child.TextSettings);
                }
            }
        }

        /// <summary>
        /// Converts length to an inclusive end, so start=4 with length=3 gives end=6. Only
        /// paragraphs whose range holds either point are split.
        /// </summary>
        internal void SplitRuns(int start, int length)
        {
            var end = start + length - 1;
            foreach (var paragraph in Children)
            {
                if (paragraph.Contains(start) ||
                    paragraph.Contains(end))
                {
                    paragraph.SplitRuns(start, end);
                }
            }
        }
    }
}
