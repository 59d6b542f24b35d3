/*
 * Holds the settings for a choice-based conjoint data source: the file format, the data or design
 * file, a separate response file, the response and none-option settings, and a per-task list of
 * labels, types and include flags. It uses these settings to choose among LegacyChoiceFileReader,
 * CSVChoiceFile and DualCSVChoiceFile for filters, summaries, task discovery and respondent
 * reading. Each setter that changes a value calls SetDirty, which raises DirtyChanged. Reading
 * respondents takes three steps: call OpenDataFile, then call ReadNextRespondent until it returns
 * false, then call CloseDataFile. The open reader is kept in a private field between those calls.
 * QueryErrors checks the whole configuration and reports errors and warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using BRASATEC.Application;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
public class CBCData : IRequireApplicationSettings, ICBCData, IChoiceTaskListInfo, ISupportDirtyEvents, ISupportErrorQueries
{
	#region Data members

	/// <summary>
	/// Backing store for TaskInfoList and for the indexed task methods. The indexes passed to those
	/// methods are positions in this list.
	/// </summary>
	private List<ChoiceTaskListItem> lstTaskInfo = new List<ChoiceTaskListItem>();

	/// <summary>
	/// SetDirty sets this flag and only ClearDirty clears it. Every Set method returns it, so true
	/// means unsaved changes exist, not that this call changed anything.
	/// </summary>
	private bool bIsDirty;

	#endregion
	#region Persisted properties

	public DataFileTypes DataFileType { get; set; }

	public string DataFile { get; set; }

	public string RespondentFile { get; set; }

	public ChoiceTaskResponseType ResponseType { get; set; }

	public ChoiceTaskNoneOption NoneType { get; set; }

	/// <summary>
	/// The getter returns a new array holding the same item references. Replacing array slots
	/// leaves this object unchanged, but editing an item's properties does change it. The setter
	/// replaces the whole contents, and null leaves the list empty. Neither path marks the object
	/// dirty.
	/// </summary>
	public ChoiceTaskListItem[] TaskInfoList
	{
		get { return lstTaskInfo.ToArray(); }
		set
		{
			lstTaskInfo.Clear();
			if (null != value)
				lstTaskInfo.AddRange(value);
		}
	}

	/// <summary>
	/// Not persisted. ApplicationSettings fills it, and it is passed to the CSV readers when they
	/// parse their files.
	/// </summary>
	[XmlIgnore]
	public CultureInfo CurrentCulture { get; set; }

	#endregion
	#region Standard constructor

	public CBCData()
	{
		DataFileType = DataFileTypes.LegacyChoice;
		DataFile = string.Empty;
		RespondentFile = string.Empty;
		ResponseType = ChoiceTaskResponseType.PerTask;
		NoneType = ChoiceTaskNoneOption.NotPresent;
	}

	#endregion
	#region IRequireApplicationSettings members

	/// <summary>
	/// Write-only hook that takes only the culture from the settings.
	/// </summary>
	[XmlIgnore]
	public IApplicationSettings ApplicationSettings
	{
		set
		{
			CurrentCulture = value.CurrentCulture;
		}
	}
	
	#endregion
	#region IDataFileInfo file management members

	/// <summary>
	/// OpenDataFile creates this reader and CloseDataFile releases it. A null value means no file
	/// is open.
	/// </summary>
	private ICBCDataFile IDataFile;

	/// <summary>
	/// SetDataFile raises this only when the path actually changes, and it does so before setting
	/// the dirty flag.
	/// </summary>
	public event EventHandler DataFileChanged;

	/// <summary>
	/// Returns the filter set for the given data file type.
	/// </summary>
	public string GetFileFilter(DataFileTypes enumType)
	{
		// SingleCSV and DualCSV share one filter. Any type not listed throws.
		switch (enumType)
		{
			case DataFileTypes.LegacyChoice:
				return LegacyChoiceFileReader.FileFilter;
			case DataFileTypes.SingleCSV:
			case DataFileTypes.DualCSV:
				return CSVFile.FileFilter;
			default:
				throw new Exception("Could not find the appropriate filter.");
		}
	}

	public DataFileTypes GetFileType()
	{
		return DataFileType;
	}

	public bool SetFileType(DataFileTypes enumType)
	{
		if (enumType != DataFileType)
		{
			DataFileType = enumType;
			SetDirty();
		}

		return bIsDirty;
	}

	public string GetDataFile()
	{
		return DataFile;
	}

	public bool SetDataFile(string strDataFile)
	{
		// The comparison ignores case. A path that differs only in letter case counts as
		// unchanged, so there is no update, no event and no dirty mark.
		if (string.Compare(DataFile, strDataFile, true) != 0)
		{
			DataFile = strDataFile;

			if (null != DataFileChanged)
				DataFileChanged(this, EventArgs.Empty);

			SetDirty();
		}

		return bIsDirty;
	}

	public string GetRespondentFile()
	{
		return RespondentFile;
	}

	public bool SetRespondentFile(string strRespFile)
	{
		// Uses the same case-insensitive rule as SetDataFile, but raises no event.
		if (string.Compare(RespondentFile, strRespFile, true) != 0)
		{
			RespondentFile = strRespFile;
			SetDirty();
		}

		return bIsDirty;
	}

	public ChoiceTaskResponseType GetResponseType()
	{
		// Only DualCSV uses the stored ResponseType. The legacy and single-CSV formats read the
		// type from the data file itself, so setting it has no effect for them.
		switch (DataFileType)
		{
			case DataFileTypes.LegacyChoice:
				return LegacyChoiceFileReader.GetResponseType(DataFile);
			case DataFileTypes.SingleCSV:
				return CSVChoiceFile.GetResponseType(DataFile, CurrentCulture);
			case DataFileTypes.DualCSV:
				return ResponseType;
			default:
				throw new ArgumentException("The data type does not exist.");
		}
	}

	public bool SetResponseType(ChoiceTaskResponseType enumType)
	{
		if (enumType != ResponseType)
		{
			ResponseType = enumType;
			SetDirty();
		}
		return bIsDirty;
	}

	public ChoiceTaskNoneOption GetNoneOption()
	{
		try
		{
			// For DualCSV, a none option found in the design file overrides the stored NoneType;
			// otherwise the stored value applies. The legacy and single-CSV formats read the
			// option from the data file.
			switch (DataFileType)
			{
				case DataFileTypes.LegacyChoice:
					return LegacyChoiceFileReader.GetQuickNoneOption(DataFile);
				case DataFileTypes.SingleCSV:
					return CSVChoiceFile.GetQuickNoneOption(DataFile, CurrentCulture);
				case DataFileTypes.DualCSV:
					if (DualCSVChoiceFile.DesignHasNoneOption(DataFile, CurrentCulture))
						return ChoiceTaskNoneOption.Present;
					else
						return NoneType;
				default:
					throw new ArgumentException("The data type does not exist.");
			}
		}
		catch (ArgumentException)
		{
			// An unknown file type is passed up to the caller. Any other failure, such as a file
			// that cannot be read, is reported as NotPresent.
			throw;
		}
		catch (Exception)
		{
			return ChoiceTaskNoneOption.NotPresent;
		}
	}

	public bool SetNoneOption(ChoiceTaskNoneOption enumNone)
	{
		if (enumNone != NoneType)
		{
			NoneType = enumNone;
			SetDirty();
		}
		return bIsDirty;
	}

	public string GetSummary(IProgressMeter progress)
	{
		// Only the legacy format opens the file to build a summary, and the using block disposes
		// that reader. The CSV formats just echo the paths, and any other type gives an empty
		// string.
		switch (DataFileType)
		{
			case DataFileTypes.LegacyChoice:
				using (LegacyChoiceFileReader c = LegacyChoiceFileReader.Open(DataFile))
					return c.GetSummary(progress);
			case DataFileTypes.SingleCSV:
				return string.Format("Data File: {0}", DataFile);
			case DataFileTypes.DualCSV:
				return string.Format("Design File: {0}\nResponse File: {1}", DataFile, RespondentFile);
		}

		return string.Empty;
	}

	public string GetDataFileString()
	{
		// Produces the same text as GetSummary for the CSV formats, but never opens a file.
		switch (DataFileType)
		{
			case DataFileTypes.LegacyChoice:
			case DataFileTypes.SingleCSV:
				return string.Format("Data File: {0}", DataFile);
			case DataFileTypes.DualCSV:
				return string.Format("Design File: {0}\nResponse File: {1}", DataFile, RespondentFile);
		}

		return string.Empty;
	}

	public void OpenDataFile()
	{
		// Each format checks that its files exist before opening, so a missing file fails with its
		// path in the message. DualCSV needs both files and also passes the response and none
		// settings to its reader. An unlisted type leaves the field as it was.
		switch (DataFileType)
		{
			case DataFileTypes.LegacyChoice:
				if (!File.Exists(DataFile))
					throw new Exception(
							"The data file '" + DataFile + "' does not exist.");
				IDataFile = LegacyChoiceFileReader.Open(DataFile);
				break;
			case DataFileTypes.SingleCSV:
				if (!File.Exists(DataFile))
					throw new Exception(
							"The data file '" + DataFile + "' does not exist.");
				IDataFile = CSVChoiceFile.Open(DataFile, CurrentCulture);
				break;
			case DataFileTypes.DualCSV:
				if (!File.Exists(DataFile))
					throw new Exception(
							"The design file '" + DataFile + "' does not exist.");
				if (!File.Exists(RespondentFile))
					throw new Exception(
							"The response file '" + RespondentFile + "' does not exist.");
				IDataFile = DualCSVChoiceFile.Open(DataFile, RespondentFile,
						ResponseType, NoneType, CurrentCulture);
				break;
		}
	}

	public void CloseDataFile()
	{
		// Must follow OpenDataFile. A second call throws because the field has been cleared.
		if (null == IDataFile)
			throw new Exception("The data file has not been opened.");
		IDataFile.Close();
		IDataFile = null;
	}

	public bool ReadNextRespondent(out CBCRespondent resp)
	{
		if (null == IDataFile)
			throw new Exception("The data file has not been opened.");

		// Returns false once the reader has no more respondents. The reader fills resp.
		return IDataFile.ReadNextRespondent(out resp);
	}

	#endregion
	#region ICBCData: Task Information management

	public int TaskCount
	{
		get
		{
			return lstTaskInfo.Count;
		}
	}

	public int IncludedTaskCount
	{
		// Counts only items whose IncludeTask flag is set, whereas TaskCount also includes
		// excluded tasks.
		get { return lstTaskInfo.Where(t => t.IncludeTask).Count(); }
	}

	public IEnumerable<int> IncludedTasks
	{
		get { return lstTaskInfo.IndicesOf(t => t.IncludeTask); }
	}

	public IEnumerable<string> IncludedTaskLabels
	{
		get { return lstTaskInfo.Where(t => t.IncludeTask).Select(t => t.TaskLabel); }
	}

	public string GetTaskLabel(int iTask)
	{
		// Task indexes are zero-based positions in the task list, and an out-of-range index throws
		// ArgumentException. The same check guards every indexed Get and Set method.
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();
		return lstTaskInfo[iTask].TaskLabel;
	}

	public bool SetTaskLabel(int iTask, string strLabel)
	{
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();

		// The label is trimmed before it is compared and stored. Adding or removing only
		// surrounding spaces therefore does not mark the object dirty. strLabel must not be null.
		if (lstTaskInfo[iTask].TaskLabel != strLabel.Trim())
		{
			lstTaskInfo[iTask].TaskLabel = strLabel.Trim();
			SetDirty();
		}
		return bIsDirty;
	}

	public ChoiceTaskType GetTaskType(int iTask)
	{
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();
		return lstTaskInfo[iTask].TaskType;
	}

	public bool SetTaskType(int iTask, ChoiceTaskType type)
	{
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();
		if (lstTaskInfo[iTask].TaskType != type)
		{
			lstTaskInfo[iTask].TaskType = type;
			SetDirty();
		}
		return bIsDirty;
	}

	public bool GetIncludeTask(int iTask)
	{
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();
		return lstTaskInfo[iTask].IncludeTask;
	}

	public bool SetIncludeTask(int iTask, bool bInclude)
	{
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();
		if (lstTaskInfo[iTask].IncludeTask != bInclude)
		{
			lstTaskInfo[iTask].IncludeTask = bInclude;
			SetDirty();
		}
		return bIsDirty;
	}

	public bool BuildTaskList()
	{
		ChoiceTaskListItem[] lstNew = null;

		// Each format reads the task layout from the data or design file. DualCSV does not look at
		// the response file here.
		switch (DataFileType)
		{
			case DataFileTypes.LegacyChoice:
				if (!File.Exists(DataFile))
					throw new Exception("The data file '" + DataFile + "' does not exist.");

				lstNew = LegacyChoiceFileReader.BuildTaskList(DataFile).ToArray();
				break;
			case DataFileTypes.SingleCSV:
				if (!File.Exists(DataFile))
					throw new Exception("The data file '" + DataFile + "' does not exist.");

				lstNew = CSVChoiceFile.BuildTaskList(DataFile, CurrentCulture).ToArray();
				break;
			case DataFileTypes.DualCSV:
				if (!File.Exists(DataFile))
					throw new Exception("The design file '" + DataFile + "' does not exist.");

				lstNew = DualCSVChoiceFile.BuildTaskList(DataFile, CurrentCulture).ToArray();
				break;
		}

		// An empty result keeps the existing list and leaves the dirty flag alone, so user edits
		// survive a file that yields no tasks. A non-empty result replaces all labels, types and
		// include flags.
		if (lstNew.Length > 0)
		{
			lstTaskInfo.Clear();
			lstTaskInfo.AddRange(lstNew);
			SetDirty();
		}

		return bIsDirty;
	}

	public bool AddTask(string strLabel, ChoiceTaskType type, bool bInclude)
	{
		// Unlike the Set methods, adding or removing a task always marks the object dirty.
		lstTaskInfo.Add(new ChoiceTaskListItem(strLabel, type, bInclude));
		SetDirty();
		return bIsDirty;
	}

	public bool RemoveTask(int iTask)
	{
		if ((iTask < 0) || (iTask >= lstTaskInfo.Count))
			throw new ArgumentException();

		lstTaskInfo.RemoveAt(iTask);
		SetDirty();
		return bIsDirty;
	}

	#endregion
	#region ISupportDirtyEvents members

	private event DirtyEventHandler eventDirtyChanged;

	public event DirtyEventHandler DirtyChanged
	{
		// A handler that is already subscribed is not added again, so it runs once per change
		// however often it subscribes.
		add { if (null == eventDirtyChanged || !eventDirtyChanged.GetInvocationList().Contains(value)) eventDirtyChanged += value; }
		remove { eventDirtyChanged -= value; }
	}

	public bool IsDirty
	{
		get { return bIsDirty; }
	}

	public void SetDirty()
	{
		// The flag only ever becomes true here. The event therefore always reports Dirty and is
		// raised on every change, even when the object was already dirty.
		bIsDirty |= true;
		if (null != eventDirtyChanged)
			eventDirtyChanged(this, bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
	}

	public void ClearDirty()
	{
		// Raises NotDirty even when the flag was already false.
		bIsDirty = false;
		if (null != eventDirtyChanged)
			eventDirtyChanged(this, bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
	}

	#endregion
	#region ISupportErrorQueries members

	public IEnumerable<ErrorQueryInfo> QueryErrors(object obj = null)
	{
		ErrorQueryList errors = new ErrorQueryList();

		// The data file is checked in order: empty path, then existence, then extension against
		// the filter for the current type.
		if (DataFile == string.Empty)
			errors.Add("Error: No data file has been specified.");
		else if (!File.Exists(DataFile))
			errors.Add("Error: The data file does not exist.");
		else
		{
			string strMask = string.Format("*{0}", Path.GetExtension(DataFile));
			// A filter such as "CSV files|*.csv" splits into description/pattern pairs, so an odd
			// count means a pair is incomplete. With that filter, "data.CSV" gives the mask
			// "*.CSV", which matches "*.csv" because the comparison ignores case.
			string[] fileTypes = GetFileFilter(GetFileType()).Split(new[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
			if (fileTypes.Length % 2 == 1)
				throw new Exception("The file filter could not be parsed correctly.");
			// Compile a list of valid extensions; start at odd index to remove only expansions
			List<string> validExtensions = new List<string>();
			for (int i = 1; i < fileTypes.Length; i += 2)
				validExtensions.AddRange(fileTypes[i].Split(new[]{';'}, StringSplitOptions.RemoveEmptyEntries));
			bool valid = false;
			foreach (string s in validExtensions)
				if (string.Compare(s.Trim(), strMask, true) == 0)
				{
					valid = true;
					break;
				}
			if (!valid)
				errors.Add("Error: The data file requires one of the following extensions: {0}",
						string.Join("; ", validExtensions.ToArray()));
		}

		// The response file is checked only for the dual format, against the same filter used for
		// its design file.
		if (GetFileType() == DataFileTypes.DualCSV)
		{
			if (RespondentFile == string.Empty)
				errors.Add("Error: No response file has been specified.");
			else if (!File.Exists(RespondentFile))
				errors.Add("Error: The response file does not exist.");
			else
			{
				string strMask = string.Format("*{0}", Path.GetExtension(RespondentFile));
				string[] fileTypes = GetFileFilter(DataFileTypes.DualCSV).Split(new[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
				if (fileTypes.Length % 2 == 1)
					throw new Exception("The file filter could not be parsed correctly.");
				// Compile a list of valid extensions; start at odd index to remove only expansions
				List<string> validExtensions = new List<string>();
				for (int i = 1; i < fileTypes.Length; i += 2)
					validExtensions.AddRange(fileTypes[i].Split(new[]{';'}, StringSplitOptions.RemoveEmptyEntries));
				bool valid = false;
				foreach (string s in validExtensions)
					if (string.Compare(s.Trim(), strMask, true) == 0)
					{
						valid = true;
						break;
					}
				if (!valid)
					errors.Add("Error: The response file requires one of the following extensions: {0}",
							string.Join("; ", validExtensions.ToArray()));
			}
		}

		// The && skips GetResponseType, which may read the data file, unless GetNoneOption reports
		// DualResponse.
		if ((GetNoneOption() == ChoiceTaskNoneOption.DualResponse) &&
				(GetResponseType() == ChoiceTaskResponseType.PerConcept))
			errors.Add("Error: Dual-response none cannot be used with chip allocation (per-concept) responses.");

		// Having no tasks is an error, and excluding every task is a separate error. Each included
		// task of Fixed type adds only a warning.
		if (TaskInfoList.Length == 0)
			errors.Add("Error: There are no defined tasks.");
		else
		{
			if (IncludedTaskCount == 0)
				errors.Add("Error: All tasks have been excluded from analysis.");

			foreach (ChoiceTaskListItem task in TaskInfoList)
				if (task.IncludeTask && (task.TaskType == ChoiceTaskType.Fixed))
					errors.Add(ErrorQueryType.Warning, "Warning: A fixed choice task '{0}' is included in the estimation.", task.TaskLabel);
		}

		return errors;
	}

	#endregion
	#region Nested class: ChoiceTaskListItem

	/// <summary>
	/// The parameterless constructor lets XmlSerializer create items when TaskInfoList is read
	/// back.
	/// </summary>
	public class ChoiceTaskListItem
	{
		public string TaskLabel { get; set; }
		public ChoiceTaskType TaskType { get; set; }
		public bool IncludeTask { get; set; }
		public ChoiceTaskListItem()
		{
		}
		public ChoiceTaskListItem(string strLabel, ChoiceTaskType enumType, bool bInclude)
		{
			TaskLabel = strLabel;
			TaskType = enumType;
			IncludeTask = bInclude;
		}
	}

	#endregion
}

}
