using System;
using System.Collections.Generic;

namespace Synetors.Olap
{
	/// <summary>
	/// Class for validation loops and duplications.
	/// </summary>
	/// <typeparam name="T">Type to controll.</typeparam>
	public class UniqueItemsCollectionsGroup<T>
	{
		private List<T> _collections;

		/// <summary>
		/// SwapCollection of T.
		/// </summary>
		public List<T> Collections
		{
			get 
			{
				// Created on first access, so the getter never returns null.
				if (_collections == null)
				{
					_collections = new List<T>();
				}

				return _collections;
			}
		}
	}
}
