using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Collections;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a collection of elements within a <see cref="MapLayer"/>.
    /// </summary>
    public class MapElementCollection : ObservableCollection<MapElement>
    {
        /// <summary>
        /// Returns a subset of the collection where the elements have a particular property value matching the given regular expression.
        /// </summary>
        /// <param name="name">The name of the property to match.</param>
        /// <param name="pattern">A regular expression that the property value should match.</param>
        public IEnumerable<MapElement> this[string name, string pattern]
        {
            // The string pattern is made into a regular expression; a null pattern yields nothing.
            get { return this.FindElement(name, null == pattern ? null : new Regex(pattern)); }
        }

        /// <summary>
        /// Returns a subset of the collection where the elements have a <see cref="MapElement.Name"/> matching the given regular expression.
        /// </summary>
        /// <param name="pattern">A string pattern against which to compare the name of each element.</param>
        public IEnumerable<MapElement> this[string pattern]
        {
            // Matching is a regular-expression match on the "Name" property.
            get { return this.FindElement("Name", null == pattern ? null : new Regex(pattern)); }
        }

        /// <summary>
        /// Returns a subset of the collection where the elements contain the specified <see cref="Point"/>.
        /// </summary>
        /// <param name="pt">The <see cref="Point"/> to compare against each element.</param>
        /// <returns></returns>
        public IEnumerable<MapElement> this[Point pt]
        {
            get { return this.FindElement(pt); }
        }

        /// <summary>
        /// Returns a subset of the collection where the elements have a particular property value matching the given regular expression.
        /// </summary>
        /// <param name="name">The name of the property to match.</param>
        /// <param name="pattern">A regular expression that the property value should match.</param>
        public IEnumerable<MapElement> this[string name, Regex pattern]
        {
            get { return this.FindElement(name, pattern); }
        }

        /// <summary>
        /// Returns a subset of the collection where the elements have a <see cref="MapElement.Name"/> matching the given regular expression.
        /// </summary>
        /// <param name="pattern">A regular expression that the <see cref="MapElement.Name"/> should match.</param>
        public IEnumerable<MapElement> this[Regex pattern]
        {
            // Looks up the "Name" property by string, so elements without that property are never
            // returned.
            get { return this.FindElement("Name", pattern); }
        }

        /// <summary>
        /// Returns an enumerable collection of elements that have a property that matches a given regular expression.
        /// </summary>
        /// <param name="name">The name of the property to compare.</param>
        /// <param name="pattern">The regular expression to compare the property with.</param>
        /// <remarks>
        /// <para class="body">
        /// One use for searching for elements is to have a collection that are bound to a
        /// visual interface to highlight the corresponding elements in a map as the
        /// item in the collection is selected.
        /// </para>
        /// <para class="body">
        /// For example, in an interface where a listbox is bound to the RegionsSource collection of a
        /// Geographic map, the following code would allow the map to distinguish which element should be
        /// highlighted based on the control that sent the event.
        /// </para>
        /// </remarks>
        /// <example>
        /// <code>
        /// void regionsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        /// {
        ///     foreach (Region r in regions.FindElement("Name", new Regex(@"\w*, " + regionsList.SelectedItem.ToString() + @"$"))) {
        ///         r.StrokeThickness = 2;
        ///         r.Fill = new SolidColorBrush(Color.FromArgb(128, 255, 128, 0));
        ///     }
        /// }
        /// </code>
        /// </example>
        public IEnumerable<MapElement> FindElement(string name, Regex pattern)
        {
            // A null name or pattern yields nothing rather than throwing; the check runs only when
            // enumeration starts, since this is an iterator.
            if (null != name && null != pattern)
            {
                foreach (MapElement element in this)
                {
                    // Property values of any type are matched through their ToString text, so a
                    // numeric 12 matches the pattern "^12$".
                    object val = element.GetProperty(name);
                    string text = null == val ? null : val.ToString();

                    // Elements whose property is missing or null are skipped, so a pattern that
                    // matches the empty string still never matches them.
                    if (null != text && pattern.IsMatch(text))
                    {
                        yield return element;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an enumerable collection of elements that have a property that equals a given string.
        /// </summary>
        /// <param name="name">The name of the property to compare.</param>
        /// <param name="pattern">The string to compare the property with.</param>
        public IEnumerable<MapElement> FindElement(string name, string pattern)
        {
            // A null name or pattern yields nothing; as with the regex overload, nothing runs
            // until the result is enumerated.
            if (null != name && null != pattern)
            {
                foreach (MapElement element in this)
                {
                    object val = element.GetProperty(name);
                    string text = null == val ? null : val.ToString();

                    // This is an exact, case-sensitive ordinal comparison on the ToString text,
                    // not a pattern match. A null property value never equals a non-null pattern,
                    // so it is simply excluded.
                    if (pattern.Equals(text))
                    {
                        yield return element;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an enumerable collection of elements that contain the specified point.
        /// </summary>
        /// <param name="pt">The point to compare the element with.</param>
        public IEnumerable<MapElement> FindElement(Point pt)
        {
            // Every element is tested in collection order, and each one whose Contains accepts the
            // point is returned. Overlapping elements can therefore all be yielded for one point.
            foreach (MapElement element in this)
            {
                if (element.Contains(pt))
                {
                    yield return element;
                }
            }
        }
    }
}
