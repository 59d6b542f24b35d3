using System.Collections.Generic;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public interface IOptionalOutputFiles
    {
        /// <summary>
        /// Get the file extensions of all the optional files that can be stored in the projects.
        /// You only need to use this interface on optional files. If some plugins are using the same
        /// extension for an optional file, that's OK. A shared extension can either be optional or not.
        /// </summary>
        IEnumerable<string> FileExtensions { get; }
        /// <summary>
        /// Tells whether files with this extension are to be written for the project.
        /// </summary>
        bool GetFileOption(string fileExtension);
        void SetFileOption(string fileExtension, bool include);
    }

}
