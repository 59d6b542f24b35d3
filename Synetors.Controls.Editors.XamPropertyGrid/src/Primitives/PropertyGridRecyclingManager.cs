using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Maps items to the elements showing them across layout passes; an element unused in a pass is
	/// parked as quiesced and can be handed to a later item instead of being recreated.
	/// </summary>
	internal class PropertyGridRecyclingManager
	{
		private PropertyGridItemLayoutPanel _layoutPanel;
		private Dictionary<PropertyGridItem, FrameworkElement> _elementsInMostRecentLayout;
		private Dictionary<PropertyGridItem, FrameworkElement> _elementsAvailableForCurrentLayout;
		private List<FrameworkElement> _quiescedElements;

		private bool _layoutInProgress;

		internal PropertyGridRecyclingManager(PropertyGridItemLayoutPanel layoutPanel)
		{
			_layoutPanel = layoutPanel;

			_quiescedElements = new List<FrameworkElement>(PropertyGridRecyclingManager.VISIBLE_ITEM_COUNT_ESTIMATE);
		}

		internal IEnumerable<FrameworkElement> QuiescedElements
		{
			get
			{
				return _quiescedElements;
			}
		}

		internal void BeginLayout()
		{
			// Nested begin calls are ignored, so only the outermost pass rebuilds the maps.
			if (_layoutInProgress)
				return;

			if (_elementsInMostRecentLayout == null)
			{
				// we're still creating a baseline of elements for the first layout pass, so we don't have any candidates for reuse
				_elementsAvailableForCurrentLayout = new Dictionary<PropertyGridItem, FrameworkElement>();
			}
			else
			{
				// Last pass's elements become the reuse pool; anything not claimed by EndLayout is
				// quiesced.
				_elementsAvailableForCurrentLayout = new Dictionary<PropertyGridItem, FrameworkElement>(_elementsInMostRecentLayout);
			}

			_elementsInMostRecentLayout = new Dictionary<PropertyGridItem, FrameworkElement>(PropertyGridRecyclingManager.VISIBLE_ITEM_COUNT_ESTIMATE);

			_layoutInProgress = true;
		}

		internal void ClearElementsInUse()
		{
			// Clearing mid-layout would invalidate the dictionaries being filled, so it is
			// refused.
			if (_layoutInProgress)
				return;

			if (_elementsInMostRecentLayout != null)
			{
				foreach (var element in _elementsInMostRecentLayout.Values)
				{
					var recyclableElement = element as IPropertyGridRecyclableElement;
					if (recyclableElement != null)
						recyclableElement.OnDiscarded();
				}
				_elementsInMostRecentLayout.Clear();
			}

			if (_quiescedElements != null)
			{
				foreach(var element in _quiescedElements )
				{
					var recyclableElement = element as IPropertyGridRecyclableElement;
					if (recyclableElement != null)
						recyclableElement.OnDiscarded();
				}
				_quiescedElements.Clear();
			}

			// Children are removed only here; quiesced elements otherwise stay in the panel.
			_layoutPanel.Children.Clear();
		}

		internal FrameworkElement ElementFromItem(PropertyGridItem item)
		{
			if (_layoutInProgress)
				return null;

			if (item == null)
				return null;

			// Linear scan by reference; returns null for an item with no element in the last pass.
			return _elementsInMostRecentLayout == null ? null : _elementsInMostRecentLayout.FirstOrDefault(x => x.Key == item).Value;
		}

		internal void EndLayout(Action<PropertyGridItem> elementDiscardedCallback)
		{
			if (!_layoutInProgress)
				return;

			// Any element left in the _elementsAvailableForCurrentLayout are old elements that were in use in the 
			// previous layout, but are not in use in this current layout.
			foreach (var item in _elementsAvailableForCurrentLayout.Keys)
			{
				var element = _elementsAvailableForCurrentLayout[item];
				// Unclaimed elements stay in Children and are only flagged, so reusing them needs
				// no re-parenting.
				_quiescedElements.Add(element);

				element.SetValue(PropertyGridItemLayoutPanel.IsQuiescedPropertyKey, true);

				var recyclableElement = element as IPropertyGridRecyclableElement;
				if (recyclableElement != null)
					recyclableElement.OnQuiesced();
				// We don't need to remove the element here because it doesn't hurt to leave it
				// in the layout panel.  We will remove it when it is "awakened" for another item when it is eventually reused (or we discard it).
			}

			_elementsAvailableForCurrentLayout.Clear();
			_layoutInProgress = false;
		}

		internal FrameworkElement GetElementForItem(PropertyGridItem item, Func<PropertyGridItem, FrameworkElement> createElementCallback, out bool isNewlyRealized)
		{
			isNewlyRealized = false;

			// Returns null outside BeginLayout/EndLayout; callers must bracket their requests.
			if (!_layoutInProgress)
				return null;

			FrameworkElement element;

			// First preference: is there an element in the layout pass previously that was for the same item?
			var inPreviousLayout = _elementsAvailableForCurrentLayout.TryGetValue(item, out element);

			if (inPreviousLayout)
			{
				_elementsAvailableForCurrentLayout.Remove(item);
				// Add throws if the same item is requested twice in one pass.
				_elementsInMostRecentLayout.Add(item, element);

				return element;
			}

			// An exact DataContext match is preferred over any merely compatible element.
			var quiesced = GetQuiescedElementForItem(item);
			if ((element = quiesced) != null)
			{
				_quiescedElements.Remove(element);
				element.SetValue(PropertyGridItemLayoutPanel.IsQuiescedPropertyKey, false);
				_elementsInMostRecentLayout.Add(item, element);

				var recyclableElement = element as IPropertyGridRecyclableElement;
				if (recyclableElement != null)
					recyclableElement.OnAwakened(item);

				return element;
			}

			// if we didn't find an item then create a new element for the item
			// and add it to the children
			if (createElementCallback != null)
			{
				element = createElementCallback(item);

				_elementsInMostRecentLayout.Add(item, element);

				// Only brand-new elements are added to Children; reused ones are already there.
				_layoutPanel.Children.Add(element);

				isNewlyRealized = true;

				return element;
			}

			// We should never get here in our current implementation.

			return null;
		}

		internal PropertyGridItem ItemFromElement(FrameworkElement element)
		{
			if (_layoutInProgress)
				return null;

			if (element == null)
				return null;

			return _elementsInMostRecentLayout.FirstOrDefault(x => x.Value == element).Key;
		}

		private FrameworkElement GetQuiescedElementForItem(PropertyGridItem item)
		{
			// We copy the Data Context for realized elements. So the quiesced element
			// could have the exact data context for us in case of plain items.
			foreach (var element in _quiescedElements)
			{
				if (element.DataContext == item)
					return element;
			}

			foreach (var element in _quiescedElements)
			{
				if (item.IsCompatibleWith(element))
					return element;
			}

			return null;
		}
		#region Constants

		const int VISIBLE_ITEM_COUNT_ESTIMATE = 30;

		#endregion //Constants
	}
}
