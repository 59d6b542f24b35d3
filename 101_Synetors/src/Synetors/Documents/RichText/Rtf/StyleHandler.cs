/*
 * Maps RTF style-sheet control words to actions that change the style the interpreter is currently
 * building. The generic method fills a caller's dictionary, keyed by control word, with lambdas
 * that take the interpreter and the tag. Most of them set one property on the style from
 * GetCurrentStyleAllocated. Three pass the tag's number to the style table as a link of a given
 * kind.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Itenso.Rtf;

#endregion // Using directives

namespace Synetors.Documents.RichText.Rtf
{
	internal static class StyleHandler
	{

		#region Public Methods

		/// <summary>
		/// Assigning through the indexer replaces any action already stored under the same word, so
		/// the order of registration decides which handler wins.
		/// </summary>
		public static void RegisterTagActions<TInterpreter>( Dictionary<string, Action<TInterpreter, IRtfTag>> m )
			where TInterpreter : InterpreterBase<TInterpreter>, IStyleInterpreter, new( )
		{
			m[ "sautoupd" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).AutoRedefine = true;
			m[ "sbasedon" ] = ( i, t ) => i.StyleTable.SetStyleLink( i.GetCurrentStyleAllocated( ), t.ValueAsNumber, StyleLinkKind.Base );
			m[ "shidden" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).DisplayMode = StyleDisplayMode.Hidden;
			m[ "slocked" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).IsLocked = true;
			m[ "sqformat" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).IsPrimary = true;
			m[ "slink" ] = ( i, t ) => i.StyleTable.SetStyleLink( i.GetCurrentStyleAllocated( ), t.ValueAsNumber, StyleLinkKind.Link );
			m[ "snext" ] = ( i, t ) => i.StyleTable.SetStyleLink( i.GetCurrentStyleAllocated( ), t.ValueAsNumber, StyleLinkKind.Next );
			m[ "ssemihidden" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).DisplayMode = 
				RtfUtilities.GetTogglePropertyValue(t, false) ? StyleDisplayMode.SemiHidden : StyleDisplayMode.Normal;
			m[ "spriority" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).SortPriority = t.ValueAsNumber;
			m[ "sunhideused" ] = ( i, t ) => i.GetCurrentStyleAllocated( ).UnhideWhenUsed = true;
		}

		#endregion // Public Methods
	}
}
