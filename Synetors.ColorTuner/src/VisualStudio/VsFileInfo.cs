namespace Synetors.ColorTuner.VisualStudio
{
	/// <summary>
	/// Immutable record of a file's relative path, full path and optional virtual full path.
	/// </summary>
	internal class VsFileInfo
	{
        private readonly string _relPath;
		private readonly string _fullPath;
        private readonly string _virtualFullPath;

		public VsFileInfo(string relPath, string fullPath, string virtualFullPath)
		{
			this._relPath = relPath;
			this._fullPath = fullPath;
			this._virtualFullPath = virtualFullPath;
		}

        /// <summary>
        /// Leaves VirtualFullPath null.
        /// </summary>
        public VsFileInfo(string relPath, string fullPath)
            : this(relPath, fullPath, null)
        {
        }

        /// <summary>
        /// Gets the relative path.
        /// </summary>
		public string RelativePath
		{
			get { return this._relPath; }
		}

        /// <summary>
        /// Gets the full path to the file.
        /// </summary>
		public string FullPath
		{
			get { return this._fullPath; }
		}

        /// <summary>
        /// Gets the virtual full path.
        /// </summary>
        public string VirtualFullPath
        {
            get { return this._virtualFullPath; }
        }

	}
}
