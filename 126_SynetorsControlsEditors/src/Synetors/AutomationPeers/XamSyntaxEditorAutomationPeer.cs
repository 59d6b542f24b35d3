namespace Synetors.AutomationPeers
{
	#region Using Directives

    using System.Windows.Automation.Peers;
    using System.Windows;
	using Synetors.Controls.Editors;
	using Synetors.Controls.Editors.Primitives;

	#endregion // Using Directives

	/// <summary>
    /// Exposes <see cref="XamSyntaxEditor"/> types to UI Automation.
	/// </summary>
    public class XamSyntaxEditorAutomationPeer : FrameworkElementAutomationPeer
	{
		/// <summary>
        /// Initializes a new instance of the XamSyntaxEditorAutomationPeer
		/// </summary>
        /// <param name="owner">The XamSyntaxEditor that owns the peer.</param>
        public XamSyntaxEditorAutomationPeer(XamSyntaxEditor owner)
            : base(owner)
		{
		}

        /// <summary>
        /// Gets a value indicating the type of control represented by this peer.
        /// </summary>
        /// <returns>An enumeration indicating the type of control represented bythis peer.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom is reported because no built-in automation control type fits the editor.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the name of the class represented by the peer.
        /// </summary>
        /// <returns>The name of the class represented by the peer.</returns>
        protected override string GetClassNameCore()
        {
            // This string is fixed, so a class derived from the editor is still reported to UI
            // Automation under this name.
            return "XamSyntaxEditor";
        }
	}
}
