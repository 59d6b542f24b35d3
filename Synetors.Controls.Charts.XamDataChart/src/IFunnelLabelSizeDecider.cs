using System.Windows;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Decides how big a funnel label should be.
    /// </summary>
    internal interface IFunnelLabelSizeDecider
    {
        #region DecideLabelSize

        /// <summary>
        /// Decides the label size based on other data, lose relationships between funnel 
        /// considerations and the label layout. For instance, if the label should be as tall
        /// as the slice, this the perfect implementation point. It should also be used as the 
        /// entry point for receiving any guidance from the user in terms of size.
        /// </summary>
        /// <param name="sliceInfo">Various information about the slice and funnel chart.</param>
        /// <param name="inner">Is this for the inner label or outer?</param>
        /// <returns>The size to use in measurement with or without alotted size.</returns>
        Size DecideLabelSize(SliceInfo sliceInfo, bool inner);

        #endregion
    }

}
