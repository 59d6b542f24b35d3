namespace Synetors.ColorTuner
{
    using System;
    using Synetors.ColorTuner;
    using Synetors.ColorTuner.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using EnvDTE;
    using System.Windows.Media;
    using System.Runtime.InteropServices;
    using EnvDTE80;

    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid("14622a1f-9b45-4045-a9d8-f4c4e374d138")]
    public sealed class ColorTunerToolWindow : ToolWindowPane
    {
        private ColorTunerView _colorTunerView;

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public ColorTunerToolWindow() :
            base(provider: null)
        {
            // Set the window title reading it from the resources.
            Caption = SR.GetString("ToolWindowTitle");
            // Set the image that will appear on the tab of the window frame
            // when docked with an other window
            // The resource ID correspond to the one defined in the resx file
            // while the Index is the offset in the bitmap strip. Each image in
            // the strip being 16x16.
            BitmapResourceID = 301;
            // The index counts from 0 in a strip of 16x16 images, so 0 selects the first image.
            BitmapIndex = 0;

            // Reading the property creates the view, so Content is set before Initialize runs.
            // This lets Initialize hand the DTE to a view that already exists.
            Content = ColorTunerView;
        }

        #region IVsWindowPane Members

        protected override void Initialize()
        {
            base.Initialize();

            // The service is only reachable after base.Initialize has sited the pane; calling
            // GetService in the constructor would not work. The cast assumes the DTE object also
            // implements DTE2.
            this.ColorTunerView.VSManager.DTE = (DTE2)this.GetService(typeof(EnvDTE.DTE));
        }
        #endregion

        internal ColorTunerView ColorTunerView
        {
            get
            {
                // The view is created on first access. Setting the property replaces the view, but
                // Content keeps pointing at the instance assigned in the constructor.
                if (_colorTunerView == null)
                {
                    _colorTunerView = new ColorTunerView();
                }

                return _colorTunerView;
            }
            set { _colorTunerView = value; }
        }

        
    }
}
