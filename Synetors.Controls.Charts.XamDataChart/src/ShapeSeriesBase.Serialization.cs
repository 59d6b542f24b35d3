namespace Synetors.Controls.Charts 
{
	public abstract partial class ShapeSeriesBase
	{
	}
}
