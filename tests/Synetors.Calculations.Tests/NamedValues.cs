/*
 * Both classes implement RefBase over a flat map, and every name lookup from either class ends in
 * NamedValueRoot.FindItem. Values are added either plainly or as formulas compiled against their
 * own item and registered with the root's single engine. Set replaces a stored value and then
 * notifies that engine of the change.
 */
using System;
using System.Collections.Generic;
using Synetors.Calculations.Engine;

namespace Synetors.Calculations.Tests
{
	// The host side of the engine, as the calculation manager control would hand it in: a root
	// holding named values, each with a value or a formula.
	internal class NamedValueRoot : RefBase
	{
		/// <summary>
		/// Case-insensitive, so "Total" and "total" name the same item, and a later Add or
		/// AddFormula with either spelling replaces the earlier entry.
		/// </summary>
		private readonly Dictionary<string, NamedValue> items = new Dictionary<string, NamedValue>( StringComparer.OrdinalIgnoreCase );

		/// <summary>
		/// Constructed with a null argument; AddFormula and Set both go through this one engine.
		/// </summary>
		internal readonly UltraCalcEngine Engine = new UltraCalcEngine( null );

		internal NamedValue Add( string name, object value )
		{
			return this.items[ name ] = new NamedValue( this, name ) { Value = new CalculationValue( value ) };
		}

		internal NamedValue AddFormula( string name, string formula )
		{
			// The item is stored under its name before compiling, and its formula is attached
			// before Engine.AddFormula. So the engine receives a formula whose item's Formula
			// property already returns it.
			NamedValue item = this.items[ name ] = new NamedValue( this, name );
			item.SetFormula( this.Engine.CompileFormula( item, formula ) );
			this.Engine.AddFormula( item.Formula );
			return item;
		}

		internal void Set( string name, object value )
		{
			this.items[ name ].Value = new CalculationValue( value );
			// The value is assigned before the notification; an unknown name has already thrown
			// KeyNotFoundException from the indexer on the line above.
			this.Engine.NotifyValueChanged( this.items[ name ] );
		}

		public override string ElementName { get { return "calc"; } }
		public override RefBase BaseParent { get { return null; } }
		public override string AbsoluteName { get { return "//calc"; } }
		protected override RefBase FindRoot( ) { return this; }

		public override ICalculationReference FindItem( string name )
		{
			NamedValue item;
			if ( this.items.TryGetValue( name, out item ) )
				return item;
			// An unknown name yields a CalculationReferenceError rather than null, and the root's
			// own name "calc" resolves to the root. A stored item named calc would take
			// precedence.
			return name == this.ElementName ? (ICalculationReference)this : new CalculationReferenceError( name );
		}

		/// <summary>
		/// Every other lookup, including indexed and relative ones, ignores its extra arguments and
		/// uses the plain name lookup.
		/// </summary>
		public override ICalculationReference FindAll( string name ) { return this.FindItem( name ); }
		public override ICalculationReference FindSummaryItem( string name ) { return this.FindItem( name ); }
		public override ICalculationReference FindItem( string name, string index ) { return this.FindItem( name ); }
		public override ICalculationReference FindItem( string name, int index, bool isRelative ) { return this.FindItem( name ); }
	}

	/// <summary>
	/// An item holds no children: all its lookups go to the root, so a formula can only name
	/// sibling items or the root.
	/// </summary>
	internal class NamedValue : RefBase
	{
		private readonly NamedValueRoot root;
		private readonly string name;
		/// <summary>
		/// Stays null for items created by Add, so Formula returns null for plain values.
		/// </summary>
		private ICalculationFormula formula;

		internal NamedValue( NamedValueRoot root, string name )
		{
			this.root = root;
			this.name = name;
		}

		internal void SetFormula( ICalculationFormula formula ) { this.formula = formula; }

		public override CalculationValue Value { get; set; }
		public override ICalculationFormula Formula { get { return this.formula; } }
		public override string ElementName { get { return this.name; } }
		public override RefBase BaseParent { get { return this.root; } }

		public override ICalculationReference FindItem( string name ) { return this.root.FindItem( name ); }
		public override ICalculationReference FindAll( string name ) { return this.root.FindItem( name ); }
		public override ICalculationReference FindSummaryItem( string name ) { return this.root.FindItem( name ); }
		public override ICalculationReference FindItem( string name, string index ) { return this.root.FindItem( name ); }
		public override ICalculationReference FindItem( string name, int index, bool isRelative ) { return this.root.FindItem( name ); }
	}
}
