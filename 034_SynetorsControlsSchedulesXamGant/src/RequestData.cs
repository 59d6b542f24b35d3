using Microsoft.Win32;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Interaction;


namespace Synetors.Controls.Schedules.XamGanttDesign
{
    #region RequestData Class

    /// <summary>
    /// Carries one telemetry event. Who supplies the assembly name and version that are sent and
    /// logged. What is placed as-is in the What field of the JSON body.
    /// </summary>
    internal class RequestData
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestData"/> class.
        /// </summary>
        /// <param name="who">The assembly which is requesting action to be logged.</param>
        /// <param name="what">The type of action being logged.</param>
        public RequestData(System.Reflection.Assembly who, string what)
        {
            this.Who = who;
            this.What = what;
        }

        #endregion // Constructors

        public System.Reflection.Assembly Who { get; private set; }
        public string What { get; private set; }

    }

    #endregion // RequestData Class
}
