using System.Windows.Automation.Peers;

namespace Synetors.AutomationPeers
{
    /// <summary>
	/// AutomationPeer for the FormulaBarControl
	/// </summary>
	public class FormulaBarControlAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		/// <param name="owner">The FormulaBarControl instance</param>
        public FormulaBarControlAutomationPeer(Synetors.Controls.Grids.Primitives.FormulaBarControl owner)
			: base(owner)
		{
		}

		#endregion

		#region GetAutomationControlTypeCore Method

		/// <summary>
		/// Gets the AutomationControlType for the FormulaBarControl
		/// </summary>
		/// <returns>AutomationControlType.Custom</returns>
		protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
		{
			// Reported as a custom control type rather than any standard UI Automation type.
			return System.Windows.Automation.Peers.AutomationControlType.Custom;
		}

		#endregion

		#region GetClassNameCore Method

		/// <summary>
		/// Gets the class name of the FormulaBarControl
		/// </summary>
		/// <returns>The string "FormulaBarControl"</returns>
		protected override string GetClassNameCore()
		{
			return "FormulaBarControl";
		}

		#endregion
	}
}
