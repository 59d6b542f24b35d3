/*
 * Offers a static Register hook that returns without touching the supplied context.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	public class FinancialChartDefaultTemplatesExtendedDescriptionMetadata
	{
		public static void Register( TypeDescriptionContext context )
		{
		}
	}
}
