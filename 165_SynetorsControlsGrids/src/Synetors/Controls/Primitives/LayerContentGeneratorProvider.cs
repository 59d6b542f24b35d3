/*
 * Abstract factory: each subclass builds the LayerContentGenerator for a given control, choosing
 * the layer it attaches to.
 */
namespace Synetors.Controls.Primitives
{
	// <exclude/>
	internal abstract class LayerContentGeneratorProvider<TControl>
		where TControl : class
	{
		#region Constructor

		protected LayerContentGeneratorProvider()
		{
		}

		#endregion //Constructor

		#region Methods

		public abstract LayerContentGenerator<TControl> CreateContentGenerator( TControl presenter );

		#endregion //Methods
	}
}
