using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// The functions a formula can call, by name in any case. A new factory holds the built-in
	/// functions that the loader adds; Add puts a user-defined function beside them, replacing a
	/// function of the same name.
	/// </summary>
	internal class UltraCalcFunctionFactory
	{
		#region Members

		/// <summary>
		/// Fills a new factory. UltraCalcFunctionLoader.RegisterLoader installs the built-in list.
		/// </summary>
		internal static Action<UltraCalcFunctionFactory> Loader;

		private Dictionary<string, CalculationFunction> functions = new Dictionary<string, CalculationFunction>( StringComparer.OrdinalIgnoreCase );

		#endregion // Members

		#region Constructor

		internal UltraCalcFunctionFactory( )
		{
			if ( Loader == null )
				UltraCalcFunctionLoader.RegisterLoader( );

			Loader( this );
		}

		#endregion // Constructor

		#region Methods

		internal void Add( CalculationFunction function )
		{
			this.functions[ function.Name ] = function;
		}

		internal bool Remove( string name )
		{
			return this.functions.Remove( name );
		}

		/// <summary>
		/// Null when no function has the name.
		/// </summary>
		internal CalculationFunction this[ string name ]
		{
			get
			{
				CalculationFunction function;
				return name != null && this.functions.TryGetValue( name, out function ) ? function : null;
			}
		}

		internal int Count
		{
			get { return this.functions.Count; }
		}

		#endregion // Methods
	}
}
