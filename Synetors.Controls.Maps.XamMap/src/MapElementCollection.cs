using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A collection of <see cref="MapElement"/> objects. This is used to store Elements in a <see cref="MapLayer"/>
	/// </summary>
	public class MapElementCollection : ObservableCollection<MapElement>
	{
		/// <summary>
		/// Gets all the <see cref="MapElement"/> objects in the collection whose property with the given name 
		/// is a string which equals the input pattern.
		/// </summary>
		/// <param name="name">The name of the property on the <see cref="MapElement"/> objects. An example name is "Category".</param>
		/// <param name="pattern">The value to compare with the specified property of the <see cref="MapElement"/> objects.</param>
		/// <returns>An enumerator of the <see cref="MapElement"/> objects matching the input pattern.</returns>
		public IEnumerable<MapElement> this[string name, string pattern]
        {
            // Enumeration is deferred; nothing is searched until the caller iterates the result.
            get
            {
                // Exact, case-sensitive string comparison against the property's ToString() value.
                return FindElement(name, pattern);
            }
        }

		/// <summary>
		/// Gets all the <see cref="MapElement"/> objects in the collection whose property named "Name" 
		/// is a string which equals the input pattern.
		/// </summary>
		/// <param name="pattern">The value to compare with the Name property of the <see cref="MapElement"/> objects.</param>
		/// <returns>An enumerator of the <see cref="MapElement"/> objects matching the input pattern.</returns>
		public IEnumerable<MapElement> this[string pattern]
        {
            get
            {
                // Shorthand for searching the "Name" property.
                return FindElement("Name", pattern);
            }
        }

        /// <summary>
        /// Finds all the elements in the collection of <see cref="MapElement"/> objects that contain the given point.
        /// </summary>
        /// <param name="pt">The point for which to find elements. The coordinate system is the <see cref="MapElement"/>'s inherent coordinate system, not the screen Pixel Coordinate System.</param>
        public IEnumerable<MapElement> this[Point pt]
        {
            get
            {
                // Yields every element whose Contains returns true, so overlapping elements can
                // all be returned.
                return FindElement(pt);
            }
        }

		/// <summary>
		/// Gets all the <see cref="MapElement" /> objects in the collection whose property with the given name 
		/// is a string which matches the input pattern.
		/// </summary>
		/// <param name="name">The name of the property on the <see cref="MapElement" /> objects. An example name is "Category".</param>
		/// <param name="pattern">The pattern to use to search for a match in the specified property of the <see cref="MapElement" /> objects.</param>
		/// <returns>An enumerator of the <see cref="MapElement" /> objects matching the input pattern.</returns>
		public IEnumerable<MapElement> this[string name, Regex pattern]
        {
            get
            {
                return FindElement(name, pattern);
            }
        }

		/// <summary>
		/// Gets all the <see cref="MapElement"/> objects in the collection whose property named "Name" 
		/// is a string which matches the input pattern.
		/// </summary>
		/// <param name="pattern">The pattern to use to search for a match in the Name property of the <see cref="MapElement"/> objects.</param>
		/// <returns>An enumerator of the <see cref="MapElement"/> objects matching the input pattern.</returns>
		public IEnumerable<MapElement> this[Regex pattern]
        {
            get
            {
                // Shorthand for matching against the "Name" property with a regular expression.
                return FindElement("Name", pattern);
            }
        }

		/// <summary>
		/// Returns an enumerator of the <see cref="MapElement"/> objects in this collection which have a particular string property.
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <param name="pattern">The pattern is the value of the given string property.</param>
		/// <returns>An enumerator of the <see cref="MapElement"/> objects matching the input pattern.</returns>
		public IEnumerable<MapElement> FindElement(string name, System.Text.RegularExpressions.Regex pattern)
		{
			// Because this is an iterator, a null name or pattern yields an empty sequence rather
			// than throwing, and the check runs only on first enumeration.
			if (name != null && pattern != null)
			{
				foreach (MapElement item in this)
				{
					// The property value may be any type; it is compared through its ToString()
					// text.
					object o = item.GetProperty(name);
					string s = (o != null) ? o.ToString() : null;
					// Elements whose property is missing or null are skipped. The pattern may
					// match anywhere in the text unless it is anchored.
					if (s != null && pattern.IsMatch(s))
					{
						yield return item;
					}
				}
			}

            yield break;
		}

		/// <summary>
		/// Returns an enumerator of the <see cref="MapElement"/> objects in this collection which have a particular string property.
		/// </summary>
		/// <param name="name">The name of the property</param>
        /// <param name="pattern">The pattern is the value of the given string property.</param>
        /// <returns>An enumerator of the <see cref="MapElement"/> objects matching the input pattern.</returns>
		public IEnumerable<MapElement> FindElement(string name, string pattern)
		{
			// A null name or pattern yields nothing; the check is deferred until enumeration.
			if (name != null && pattern != null)
			{
				foreach (MapElement item in this)
				{
					object o = item.GetProperty(name);
					string s = (o != null) ? o.ToString() : null;
					// Calling Equals on the pattern handles a null s, which returns false, so
					// elements with a null property never match.
					if (pattern.Equals(s))
					{
						yield return item;
					}
				}
			}

            yield break;
		}

        /// <summary>
        /// Finds all the elements in the collection of <see cref="MapElement"/> objects that contain the given point.
        /// </summary>
		/// <param name="pt">The point for which to find elements. The coordinate system is the <see cref="MapElement"/>'s inherent coordinate system, not the screen Pixel Coordinate System.</param>
        /// <returns>An enumerator of the <see cref="MapElement"/> objects matching the input point.</returns>
        public IEnumerable<MapElement> FindElement(Point pt)
        {
            // The point is passed unchanged to each element, so it must be in the elements' own
            // coordinate system, not screen pixels.
            foreach (MapElement item in this)
            {
                if (item.Contains(pt))
                {
                    yield return item;
                }
            }

            yield break;
        }
	}
}
