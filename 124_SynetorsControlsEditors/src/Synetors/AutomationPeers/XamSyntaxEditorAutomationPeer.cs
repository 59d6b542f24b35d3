using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Synetors.Controls.Editors;
using Synetors.Documents;

namespace Synetors.AutomationPeers
{
	/// <summary>
	/// XamSyntaxEditorAutomationPeer
	/// </summary>
	public class XamSyntaxEditorAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Constructor
		/// <summary>
		/// Initializes an instance of XamSyntaxEditorAutomationPeer
		/// </summary>
		/// <param name="owner">A reference to the item (XamSyntaxEditor) associated with this automation peer. (Required)</param>
		public XamSyntaxEditorAutomationPeer( XamSyntaxEditor owner )
			: base( owner )
		{
		}
		#endregion // Constructor

        #region Base Class Overrides

        #region GetAutomationControlTypeCore

        /// <summary>
        /// Returns the AutomationControlType for the associated XamSyntaxEditor.
        /// </summary>
        /// <returns>An <see cref="AutomationControlType"/> enumeration of type Custom </returns>
        protected override AutomationControlType GetAutomationControlTypeCore( )
        {
            // Reports Custom rather than a built-in control type, so automation clients tell this
            // control apart by the class name returned below.
            return AutomationControlType.Custom;
        }

        #endregion // GetAutomationControlTypeCore

        #region GetClassNameCore

        /// <summary>
        /// Gets a 'XamSyntaxEditor' string which identifies the associated class
        /// </summary>
        /// <returns>String whose value is 'XamSyntaxEditor'.</returns>
        protected override string GetClassNameCore()
        {
            // A fixed string rather than the runtime type name, so subclasses report the same
            // class name unless they override this method.
            return "XamSyntaxEditor";
        }

        #endregion // GetClassNameCore
        #endregion // Base Class Overrides
    }
}
