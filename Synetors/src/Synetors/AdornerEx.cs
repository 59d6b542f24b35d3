using System.Windows;
using System.Windows.Documents;

namespace Synetors
{
	/// <summary>
	/// Base of the suite's adorners: an adorner over a framework element.
	/// </summary>
	internal abstract class AdornerEx : Adorner
	{
		protected AdornerEx(FrameworkElement adornedElement)
			: base(adornedElement)
		{
		}
	}
}
