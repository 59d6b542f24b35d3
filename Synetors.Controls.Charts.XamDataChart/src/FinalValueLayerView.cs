using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts {
	/// <summary>
	/// View for the final value layer. It only forwards to the base view and adds a lightening
	/// helper.
	/// </summary>
	public class FinalValueLayerView : AnnotationLayerView
	{
		protected FinalValueLayer FinalModel { get; set; }
		public FinalValueLayerView(FinalValueLayer model) : base(model)
		{
			FinalModel = model;
		}

		// allows inheritors to take action on Init
		public override void OnInit()
		{
			base.OnInit();
		}

		// allows inheritors to take action on OnTemplateProvided
		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
		}

		public Brush GetLightenedBrush(Brush brush)
		{
			// Lightens by 0.1, the same amount the callout layer uses.
			return Synetors.BrushUtil.GetLightened(brush, 0.1);
		}

		// allows the view to export its view shapes to a svd container.
		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);

		}
	}
}
