namespace Synetors.Calculations
{
	using System.Windows.Controls;
	using System.Windows;
	using Synetors.Collections;
	using Synetors.Calculations.Engine;

	/// <summary>
	/// Provides the base implementation of a user-defined function.
	/// </summary>
	public abstract class CustomCalculationFunctionBase : CalculationFunction
	{


		#region Overrides

		/// <summary>
		/// Gets the array of descriptions of supported function arguments.
		/// </summary>
		/// <remarks>
		/// <p class="body">If no value is returned for a specific argument then the corresponding content of
		/// <see cref="ArgList"/> will be used as the description for that argument.</p>
		/// </remarks>
		public override string[] ArgDescriptors
		{
			// Returns whatever SetArgDescriptions stored. This is null until that is called, and
			// nothing checks its length against ArgList.
			get { return this._argDescriptions; }
		}

		/// <summary>
		/// Gets the list of supported function arguments.
		/// </summary>
		/// <remarks>
		/// <p class="body">Only names of formula arguments (within parenthesis) should be specified. Do not add separators.</p>
		/// </remarks>
		public override string[] ArgList
		{
			// Null until a subclass calls SetArgList. The same array instance is returned, so
			// edits to it by any holder show here.
			get { return this._argList; }
		}

		/// <summary>
		/// Gets the function category.
		/// </summary>
		public override string Category
		{
			get { return this._category; }
		}

		/// <summary>
		/// Gets the description of the function.
		/// </summary>
		public override string Description
		{
			get { return this._description; }
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			// Null until a subclass calls SetName; nothing in this class requires it to be set
			// before use.
			get { return this._name; }
		}

		#endregion //Overrides

		#region Methods

		#region Protected

		/// <summary>
		/// Method used to define the name of the function.
		/// </summary>
		/// <param name="name">The name of the function.</param>
		/// <remarks>
		/// <p class="body">Note that the built-in functions have unique, specific names. If a new function has the same name as a built-in function, it will override the built-in function. If the name is undefined, results are unpredictable.</p>
		/// </remarks>
		protected void SetName( string name )
		{
			// Stored as given with no null, empty or duplicate check. A name matching a built-in
			// function replaces that function.
			this._name = name;
		}

		/// <summary>
		/// Method used to define the description of the function.
		/// </summary>
		/// <param name="description">The description of the function.</param>
		/// <remarks>
		/// <p class="body">The value of the description may be shown to users of your formula bar.</p>
		/// </remarks>
		protected void SetDescription( string description )
		{
			// Stored as given; a null leaves Description null.
			this._description = description;
		}

		/// <summary>
		/// Method used to define the category of the function.
		/// </summary>
		/// <param name="category">The category of the function.</param>
		/// <remarks>
		/// <p class="body">The value of the category may be used to categorize the function in your formula bar.</p>
		/// </remarks>
		protected void SetCategory( string category )
		{
			this._category = category;
		}

		/// <summary>
		/// Method used to define the names of formula arguments supported by the function.
		/// </summary>
		/// <param name="argList">The names of the arguments.</param>
		/// <remarks>
		/// <p class="body">Only names of formula arguments (within parenthesis) should be specified.</p>
		/// </remarks>
		protected void SetArgList( string[] argList )
		{
			// Keeps the caller's array reference, not a copy, so later edits to that array change
			// ArgList.
			this._argList = argList;
		}

		/// <summary>
		/// Method used to define the descriptions of formula arguments supported by the function.
		/// </summary>
		/// <param name="argDescriptions">Descriptions of the arguments.</param>
		/// <remarks>
		/// <p class="body">If a null value is returned for an argument then the content of <see cref="ArgList"/> 
		/// will be used as the description of that argument.</p>
		/// </remarks>
		protected void SetArgDescriptions( string[] argDescriptions )
		{
			// Entries pair with ArgList by position: description i describes argument i. The
			// reference is kept, not copied.
			this._argDescriptions = argDescriptions;
		}

		#endregion //Protected

		#endregion //Methods

		#region Fields

		/// <summary>
		/// The name of the function.
		/// </summary>
		private string _name;

		/// <summary>
		/// The description of the funtion.
		/// </summary>
		private string _description;

		/// <summary>
		/// The category of the function.
		/// </summary>
		private string _category;

		/// <summary>
		/// The supported arguments of the funnction.
		/// </summary>
		private string[] _argList;

		/// <summary>
		/// The descriptions of the argument.
		/// </summary>
		private string[] _argDescriptions;

		#endregion //Fields

	}
}
