using System;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create object with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class GridAnimationSettingsDescription 
        : Description
    {
            
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual String Type
		{ get { return "GridAnimationSettings"; } }

        #region Properties
		#endregion //Properties
    }
}
