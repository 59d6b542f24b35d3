using System;
using PropertyConstraintType = System.String;
using PropertyNameConstraintFunc = System.Func<string, bool>;
using System.ComponentModel;
using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a 
    /// class that describes the types for ripple description.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RippleDescriptionModule
    {
        #region SetImplementation
        #endregion

		#region Members

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Only forwards, so ripple registration can be reached through a module like the other
			// components.
			RippleDescriptionMetadata.Register(context);
		}
		#endregion
    }
}
