/*
 * Describes WebGridToolbarExporter, a toolbar directive with three export format flags, a file
 * name and two string references for the start and end of an export. Each setter stores the value
 * and passes the C# property name to MarkDirty. No value is validated or compared with the old
 * one.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridToolbarExporterDescription : Synetors.Controls.Description.WebBaseToolbarDirectiveDescription
    {
        /// <summary>
        /// Overrides the base directive's Type so that instances report WebGridToolbarExporter.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebGridToolbarExporter";
            }
        }

        public WebGridToolbarExporterDescription()
        {
        }

        /// <summary>
        /// The three format flags are independent; all false or all true are both stored as given.
        /// </summary>
        bool _exportCSV;

        [ClientName("exportCSV")]
        public bool ExportCSV
        {
            get
            {
                return _exportCSV;
            }
            set
            {
                this._exportCSV = value;
                this.MarkDirty("ExportCSV");
            }
        }

        bool _exportExcel;

        [ClientName("exportExcel")]
        public bool ExportExcel
        {
            get
            {
                return _exportExcel;
            }
            set
            {
                this._exportExcel = value;
                this.MarkDirty("ExportExcel");
            }
        }

        bool _exportPDF;

        [ClientName("exportPDF")]
        public bool ExportPDF
        {
            get
            {
                return _exportPDF;
            }
            set
            {
                this._exportPDF = value;
                this.MarkDirty("ExportPDF");
            }
        }

        /// <summary>
        /// Null or empty names are accepted; no extension is added or checked here.
        /// </summary>
        string _filename;

        [ClientName("filename")]
        public string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                this._filename = value;
                this.MarkDirty("Filename");
            }
        }

        /// <summary>
        /// The backing field is _exportStarted, while the property and dirty key are
        /// ExportStartedRef and the client name is exportStartedRef, so a rename must keep all
        /// three consistent.
        /// </summary>
        string _exportStarted;

        [NativeProperty()]
        [ClientName("exportStartedRef")]
        public string ExportStartedRef
        {
            get
            {
                return _exportStarted;
            }
            set
            {
                this._exportStarted = value;
                this.MarkDirty("ExportStartedRef");
            }
        }

        /// <summary>
        /// Follows the same pattern as ExportStartedRef: the field is _exportEnded, the dirty key
        /// is ExportEndedRef and the client name is exportEndedRef.
        /// </summary>
        string _exportEnded;

        [NativeProperty()]
        [ClientName("exportEndedRef")]
        public string ExportEndedRef
        {
            get
            {
                return _exportEnded;
            }
            set
            {
                this._exportEnded = value;
                this.MarkDirty("ExportEndedRef");
            }
        }
    }
}
