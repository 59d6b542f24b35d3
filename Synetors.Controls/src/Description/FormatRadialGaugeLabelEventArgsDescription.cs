using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create object with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class FormatRadialGaugeLabelEventArgsDescription 
        : Description
    {
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual string Type
		{ get { return "FormatRadialGaugeLabelEventArgs"; } }

        #region Properties
		#endregion //Properties
    }
}
