namespace Synetors.Controls.Primitives
{
	/// <summary>
	/// Factory for creating new generators.
	/// </summary>
	/// <typeparam name="TControl">The type of associated host control.</typeparam>
	internal abstract class LayerContentGeneratorProvider<TControl>
		where TControl : class
	{
		#region Methods

		/// <summary>
		/// Creates a new <see cref="LayerContentGenerator&lt;TControl&gt;"/>
		/// </summary>
		public abstract LayerContentGenerator<TControl> CreateContentGenerator(TControl presenter);

		#endregion // Methods
	}
}
