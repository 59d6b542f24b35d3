/*
 * Declares a tiered array whose containers are themselves items, so items form a tree. The array
 * builds container tiers from a source list and hands out struct wrappers that place an item by
 * its overall index and offset. Each item's Length and ItemCount let a container map an offset or
 * index down to a child.
 */
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Internal
{
	internal interface IThreadSafeArrayItem<T> where T : class, IThreadSafeArrayItem<T>
	{
		int Length { get; }
		int ItemCount { get; }

		T ItemToUse { get; }

	}

	internal interface IThreadSafeArray<T, W> where T : class, IThreadSafeArrayItem<T> where W : struct
	{

		int LoadFactor { get; }

		IThreadSafeArrayItemContainer<T, W> RootContainer { get; }

		/// <summary>
		/// depthCreated is passed by ref so the caller learns how many tiers the call added.
		/// </summary>
		IList<T> CreateItemContainerTiers(IList<T> source, ref int depthCreated);

		T CreateItemContainer(IList<T> children);

		W CreateItemWrapper();

		W CreateItemWrapper( T item
							, int overallOffset
							, int overallIndex );
	}

	internal interface IThreadSafeArrayItemContainer<T, W> : IThreadSafeArrayItem<T>
		where T : class, IThreadSafeArrayItem<T>
		where W : struct
	{
		int ChildCount { get; }
		void AddChildrenTo( List<T> list );

		T GetChildAtIndex( int childIndex );

		T[] GetChildren();

		T GetItemAtIndex(int itemIndex);

		W GetItemWrapper(IThreadSafeArray<T, W> tsArray, int relativeIndex, int relativeOffset, int overallIndex, int overallOffset);

		int GetOffsetOfItem( int itemIndex );

		int GetIndexOfOffset( int offset );
	}

}
