/*
 * Turns MaxDiff respondents into choice-model tasks and writes them to and from a flat binary
 * layout. Build.Create fixes the item count, anchor method and included responses. Each Build.Code
 * call then converts one Respondent into a BuildRespondent whose tasks pair an X matrix (one row
 * per alternative) with a one-hot Y vector. Code also adds to running counters that GetBuildReport
 * reads, so the report reflects only respondents coded before it is called. BuildRespondent stores
 * the coded result as length-prefixed ID bytes, weight, demographics and tasks, in the same field
 * order for memory-mapped views and streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.MaxDiff
{
	/// <summary>Constructs a dataset that can be used for setting up MaxDiff analyses.</summary>
	public class BuildRespondent : BRASATEC.Application.IMemoryMappedFileSerialization
	{
		/// <summary>ID</summary>
		public string ID { get; set; }
		/// <summary>Weight</summary>
		public double Weight { get; set; }
		/// <summary>Demographics</summary>
		public double[] Demographics { get; set; }
		/// <summary>Tasks</summary>
		public Task[] Tasks { get; set; }


		/// <summary>
		/// Weight defaults to 1.0, so a respondent built without an explicit weight counts once.
		/// </summary>
		public BuildRespondent()
		{
			Weight = 1.0;
		}


		/// <summary>
		/// Returns the byte count Serialize produces for this respondent. For example, an ID of 3
		/// UTF-8 bytes, 2 demographics and one task with a 4x5 X and 4 Y values gives 4+3+8, then
		/// 4+16, then 4, then 8+160+32, for 239 bytes in total.
		/// </summary>
		public int GetSerializedSize(bool includeid)
		{
			int size = 0;
			// ID size, portion thereof, weight
			size += 4 + System.Text.Encoding.UTF8.GetByteCount(ID) + 8;
			// demographics count, and the values
			size += 4;
			if (Demographics != null)
				size += 8 * Demographics.Length;
			// tasks
			size += 4;
			if (Tasks != null)
				foreach (var task in Tasks)
				{
					// rows and columns
					size += 8;
					size += task.X.RowCount() * task.X.ColumnCount() * 8;
					size += task.Y.Length * 8;
				}
			return size;
		}
		/// <summary>
		/// Writes from offset 0 of the view, so the caller must pass a view that starts at this
		/// record and spans at least GetSerializedSize bytes.
		/// </summary>
		public void Serialize(System.IO.MemoryMappedFiles.MemoryMappedViewAccessor va, bool includeid)
		{
			long offset = 0;
			byte[] byIDField = System.Text.Encoding.UTF8.GetBytes(ID);
			// The ID's byte length comes first because UTF-8 byte counts vary per character and
			// Deserialize needs it to know how many bytes to read.
			va.Write(offset, byIDField.Length); offset += 4;
			va.WriteArray(offset, byIDField, 0, byIDField.Length); offset += byIDField.Length;
			va.Write(offset, Weight); offset += 8;
			if (Demographics != null)
			{
				// Null demographics are written as a count of 0 with no values after it.
				va.Write(offset, Demographics.Length); offset += 4;
				va.WriteArray(offset, Demographics, 0, Demographics.Length); offset += Demographics.Length * 8;
			}
			else { va.Write(offset, 0); offset += 4; }
			if (Tasks != null)
			{
				va.Write(offset, Tasks.Length); offset += 4;
				foreach (var task in Tasks)
				{
					// Each task is stored as rows, columns, X in row-major order, then Y. The Y
					// length is not stored, so Deserialize reads Y as having exactly as many
					// entries as X has rows.
					int vecR = task.X.RowCount();
					va.Write(offset, vecR); offset += 4;
					int vecC = task.X.ColumnCount();
					va.Write(offset, vecC); offset += 4;
					for (int r = 0; r < vecR; r++)
						for (int c = 0; c < vecC; c++)
						{
							va.Write(offset, task.X[r][c]);
							offset += 8;
						}
					va.WriteArray(offset, task.Y, 0, task.Y.Length); offset += task.Y.Length * 8;
				}
			}
			else { va.Write(offset, 0); offset += 4; }
		}
		/// <summary>
		/// Writes the same fields, in the same order and widths, as the memory-mapped overload.
		/// </summary>
		public void Serialize(System.IO.BinaryWriter writer, bool includeid)
		{
			byte[] byIDField = System.Text.Encoding.UTF8.GetBytes(ID);
			writer.Write(byIDField.Length);
			// BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix of its own,
			// which is why the explicit length is written just before it.
			writer.Write(byIDField);
			writer.Write(Weight);
			if (Demographics != null)
			{
				writer.Write(Demographics.Length);
				foreach (var item in Demographics)
					writer.Write(item);
			}
			else writer.Write(0);
			if (Tasks != null)
			{
				writer.Write(Tasks.Length);
				foreach (var task in Tasks)
				{
					int i = task.X.RowCount();
					writer.Write(i);
					int j = task.X.ColumnCount();
					writer.Write(j);
					for (int r = 0; r < i; r++)
						for (int c = 0; c < j; c++)
						{
							writer.Write(task.X[r][c]);
						}
					foreach (var item in task.Y)
						writer.Write(item);
				}
			}
			else writer.Write(0);
		}
		/// <summary>
		/// Reads a record laid out by Serialize, starting at offset 0 of the view. It returns the
		/// number of bytes consumed, which lets a caller step to the next record.
		/// </summary>
		public long Deserialize(System.IO.MemoryMappedFiles.MemoryMappedViewAccessor va, bool includeid)
		{
			long offset = 0;
			int length = va.ReadInt32(offset); offset += 4;
			byte[] byIDField = new byte[length];
			va.ReadArray(offset, byIDField, 0, length); offset += length;
			ID = System.Text.Encoding.UTF8.GetString(byIDField);
			Weight = va.ReadDouble(offset); offset += 8;
			int demos = va.ReadInt32(offset); offset += 4;
			// A count of 0 gives null rather than an empty array, so empty demographics or tasks
			// read back as null.
			if (demos > 0)
			{
				Demographics = new double[demos];
				va.ReadArray(offset, Demographics, 0, demos);
				offset += Demographics.Length * 8;
			}
			else
				Demographics = null;
			int tasks = va.ReadInt32(offset); offset += 4;
			if (tasks > 0)
			{
				Tasks = new Task[tasks];
				for (int i = 0; i < tasks; i++)
				{
					Tasks[i] = new Task();
					int rows = va.ReadInt32(offset); offset += 4;
					int cols = va.ReadInt32(offset); offset += 4;
					Tasks[i].X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(rows, cols);
					// Sized from the row count because Serialize does not store the Y length. This
					// relies on Y length equalling X rows, which every task Build creates
					// satisfies.
					Tasks[i].Y = new double[rows];
					for (int r = 0; r < rows; r++)
					{
						// X is jagged, so each row is its own array and is filled with a separate
						// ReadArray call.
						va.ReadArray(offset, Tasks[i].X[r], 0, cols);
						offset += 8 * cols;
					}
					va.ReadArray(offset, Tasks[i].Y, 0, rows);
					offset += Tasks[i].Y.Length * 8;
				}
			}
			else
				Tasks = null;
			return offset;
		}

		/// <summary>Task in MaxDiff.BuildRespondent</summary>
		public class Task
		{
			/// <summary>Input matrix</summary>
			public double[][] X;
			/// <summary>Response vector</summary>
			public double[] Y;
		}
	}

	/// <summary>Utility functions for setting up a MaxDiff experiment.</summary>
	public class Build
	{
		/// <summary>
		/// Running statistics that Code adds to and GetBuildReport reads; they are never reset, so
		/// one Build instance reports on every respondent it has coded.
		/// </summary>
		private int iBuiltCount;
		private int[] aiChosenBest, aiChosenWorst;
		/// <summary>
		/// Keyed by the zero-based position of the chosen item within its task's Items list, as
		/// returned by IndexOf.
		/// </summary>
		private Dictionary<int, int> dicBestByPosition = new Dictionary<int, int>(),
			dicWorstByPosition = new Dictionary<int, int>();
		/// <summary>
		/// One row per item; columns 0, 1 and 2 count Unknown, GreaterThan and LessThan
		/// binary-anchor answers.
		/// </summary>
		private int[,] aaiBinaryAnchorCounts;
		private Dictionary<DualAnchorResponse, int> dicDualAnchorCounts = new Dictionary<DualAnchorResponse, int>();


		/// <summary>Number of items shown.</summary>
		public int ItemCount { get; private set; }

		/// <summary>Anchor method used.</summary>
		public AnchorMethod AnchorMethod { get; private set; }

		/// <summary>Responses included.</summary>
		public MaxDiffIncludedResponses Responses { get; private set; }

		/// <summary>Number of parameters to estimate.</summary>
		public int CodedParameterCount { get; private set; }

		private Build() { }


		/// <summary>
		/// With no anchor, one item must serve as the reference, so only itemcount-1 parameters are
		/// coded; with 5 items that is 4. The dual-anchor counts are seeded with zero so that Code
		/// can increment them and the report can read them without missing keys.
		/// </summary>
		public static Build Create(int itemcount, AnchorMethod anchor, MaxDiffIncludedResponses responses)
		{
			Build build = new Build();
			build.ItemCount = itemcount;
			build.AnchorMethod = anchor;
			build.Responses = responses;
			build.CodedParameterCount = build.AnchorMethod == AnchorMethod.None ? itemcount - 1 : itemcount;
			build.aiChosenBest = new int[itemcount];
			build.aiChosenWorst = new int[itemcount];
			build.dicDualAnchorCounts[DualAnchorResponse.Missing] = 0;
			build.dicDualAnchorCounts[DualAnchorResponse.AllAreImportant] = 0;
			build.dicDualAnchorCounts[DualAnchorResponse.SomeAreImportant] = 0;
			build.dicDualAnchorCounts[DualAnchorResponse.NoneAreImportant] = 0;
			build.aaiBinaryAnchorCounts = new int[itemcount, 3];
			return build;
		}

		/// <summary>Codes a respondent for analysis.</summary>
		public BuildRespondent Code(Respondent resp)
		{
			// ID and demographics are copied, so changes to the source respondent after coding do
			// not affect the result.
			var brResp = new BuildRespondent();
			brResp.ID = resp.ID.Copy();
			brResp.Weight = resp.Weight;
			if (resp.Demographics != null)
				brResp.Demographics = (double[])resp.Demographics.Clone();
			// tasks
			var lsTasks = new List<BuildRespondent.Task>();
			// One source task can expand into several coded tasks, depending on the anchor method,
			// the dual-anchor answer and the included responses.
			foreach (var task in resp.Tasks)
			{
				if (AnchorMethod == AnchorMethod.DualResponse || AnchorMethod == AnchorMethod.Both)
				{
					switch (task.AnchorResponse)
					{
						case DualAnchorResponse.Missing: lsTasks.AddRange(CodeTask(task)); break;
						case DualAnchorResponse.AllAreImportant: lsTasks.AddRange(CodeTaskAllImportant(task)); break;
						case DualAnchorResponse.SomeAreImportant: lsTasks.AddRange(CodeTaskSomeImportant(task)); break;
						case DualAnchorResponse.NoneAreImportant: lsTasks.AddRange(CodeTaskNoneImportant(task)); break;
					}
				}
				else lsTasks.AddRange(CodeTask(task));
			}
			if (AnchorMethod == AnchorMethod.DirectBinary || AnchorMethod == AnchorMethod.Both)
			{
				// Direct-binary anchoring needs one answer per item, so a null or wrong-length
				// array stops coding with an exception.
				if (resp.ItemAnchorResponses == null || resp.ItemAnchorResponses.Length != ItemCount)
					throw new Exception("The responses to use for direct-binary anchoring are invalid.");
				for (int i = 0; i < ItemCount; i++)
				{
					if (resp.ItemAnchorResponses[i] == BinaryAnchorResponse.Unknown) continue;
					var task = new BuildRespondent.Task();
					// Each answered item becomes a two-row choice. Row 0 codes the item and row 1
					// stays all zeros to stand for the anchor. GreaterThan marks the item as
					// chosen and any other non-Unknown answer marks the anchor. With 4 items and
					// item 2, row 0 is [0,0,1,0].
					task.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(2, CodedParameterCount);
					task.Y = new double[2];
					var arr = Code(ItemCount, i, true).ToArray();
					for (int p = 0; p < CodedParameterCount; p++)
						task.X[0][p] = arr[p];
					if (resp.ItemAnchorResponses[i] == BinaryAnchorResponse.GreaterThan)
						task.Y[0] = 1.0;
					else
						task.Y[1] = 1.0;
					lsTasks.Add(task);
				}
			}
			brResp.Tasks = lsTasks.ToArray();
			// Statistics are taken from the raw tasks after coding, so they count choices whatever
			// the Responses setting.
			iBuiltCount++;
			// other analysis
			foreach (var task in resp.Tasks)
			{
				if (task.Best != -1) aiChosenBest[task.Best]++;
				// The position of the best item within the task's Items is recorded, so the report
				// can show how often each screen position was picked.
				var i = task.Items.IndexOf(it => it == task.Best);
				if (!dicBestByPosition.ContainsKey(i)) dicBestByPosition[i] = 0;
				dicBestByPosition[i]++;
				if (task.Worst != -1) aiChosenWorst[task.Worst]++;
				i = task.Items.IndexOf(it => it == task.Worst);
				if (!dicWorstByPosition.ContainsKey(i)) dicWorstByPosition[i] = 0;
				dicWorstByPosition[i]++;
				if (AnchorMethod == AnchorMethod.DualResponse || AnchorMethod == AnchorMethod.Both)
					dicDualAnchorCounts[task.AnchorResponse]++;
			}
			// Tallies each item's binary answer for the direct-binary section of the report.
			if (AnchorMethod == AnchorMethod.DirectBinary || AnchorMethod == AnchorMethod.Both)
			{
				for (int r = 0; r < ItemCount; r++)
				{
					switch (resp.ItemAnchorResponses[r])
					{
						case BinaryAnchorResponse.Unknown: aaiBinaryAnchorCounts[r, 0]++; break;
						case BinaryAnchorResponse.GreaterThan: aaiBinaryAnchorCounts[r, 1]++; break;
						case BinaryAnchorResponse.LessThan: aaiBinaryAnchorCounts[r, 2]++; break;
					}
				}
			}
			return brResp;
		}

		/// <summary>
		/// Writes the summary tab. Code must have run on at least one task first, because Max over
		/// an empty key set throws InvalidOperationException. If a text dictionary is given, it
		/// needs an entry for every dual-anchor answer the report prints.
		/// </summary>
		public void GetBuildReport(IReportGrid grid, IDictionary<DualAnchorResponse, string> dicDualAnchorText = null)
		{
			grid.AddTab("Build Report");
			// total counts
			grid.Write("** Data Summary **", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HideRow | ReportGridCellStyles.FillRow);
			grid.LineFeed();
			grid.Write("Total respondents", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader);
			grid.Write(iBuiltCount);
			grid.LineFeed();
			if (Responses != MaxDiffIncludedResponses.Worst) { grid.Write("Total 'Best' choices", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader); grid.Write(aiChosenBest.Sum()); grid.LineFeed(); }
			if (Responses != MaxDiffIncludedResponses.Best) { grid.Write("Total 'Worst' choices", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader); grid.Write(aiChosenWorst.Sum()); grid.LineFeed(); }
			if (Responses != MaxDiffIncludedResponses.Worst) { grid.Write("'Best' choices per respondent", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader); grid.Write((double)aiChosenBest.Sum() / iBuiltCount); grid.LineFeed(); }
			if (Responses != MaxDiffIncludedResponses.Best) { grid.Write("'Worst' choices per respondent", ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader); grid.Write((double)aiChosenWorst.Sum() / iBuiltCount); grid.LineFeed(2); }
			// One past the highest position seen in either table, so the best and worst tables
			// list the same number of rows.
			int maxpos = Math.Max(dicBestByPosition.Keys.Max(), dicWorstByPosition.Keys.Max()) + 1;
			// by position
			if (Responses != MaxDiffIncludedResponses.Worst && dicBestByPosition.Values.Sum() > 0)
			{
				grid.Write("'Best' responses by position", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HideRow | ReportGridCellStyles.FillRow);
				grid.LineFeed();
				double dTotal = aiChosenBest.Sum();
				for (int i = 0; i < maxpos; i++)
				{
					grid.Write(string.Format("[{0}]", i + 1));
					int c = 0;
					if (dicBestByPosition.ContainsKey(i)) c = dicBestByPosition[i];
					// Shares are relative to all best choices; for example, 3 picks at position 0
					// out of 10 prints "[1] 30.00%".
					grid.Write(string.Format("{0:F2}%", (c / dTotal) * 100.0));
					grid.LineFeed();
				}
				grid.LineFeed();
			}
			if (Responses != MaxDiffIncludedResponses.Best && dicWorstByPosition.Values.Sum() > 0)
			{
				grid.Write("'Worst' responses by position", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HideRow | ReportGridCellStyles.FillRow);
				grid.LineFeed();
				double dTotal = aiChosenWorst.Sum();
				for (int i = 0; i < maxpos; i++)
				{
					grid.Write(string.Format("[{0}]", i + 1));
					int c = 0;
					if (dicWorstByPosition.ContainsKey(i)) c = dicWorstByPosition[i];
					grid.Write(string.Format("{0:F2}%", (c / dTotal) * 100.0));
					grid.LineFeed();
				}
				grid.LineFeed();
			}
			// dual response
			if (AnchorMethod == AnchorMethod.DualResponse || AnchorMethod == AnchorMethod.Both)
			{
				grid.Write("Anchored Scaling (Dual-Response Indirect Method) Responses", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HideRow | ReportGridCellStyles.FillRow);
				grid.LineFeed();
				// Custom labels replace the built-in English text only when a dictionary is
				// supplied.
				string text = dicDualAnchorText != null ? dicDualAnchorText[DualAnchorResponse.AllAreImportant] : "All are important";
				grid.Write(text, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader);
				grid.Write(dicDualAnchorCounts[DualAnchorResponse.AllAreImportant]);
				grid.LineFeed();
				text = dicDualAnchorText != null ? dicDualAnchorText[DualAnchorResponse.SomeAreImportant] : "Some are important";
				grid.Write(text, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader);
				grid.Write(dicDualAnchorCounts[DualAnchorResponse.SomeAreImportant]);
				grid.LineFeed();
				text = dicDualAnchorText != null ? dicDualAnchorText[DualAnchorResponse.NoneAreImportant] : "None are important";
				grid.Write(text, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader);
				grid.Write(dicDualAnchorCounts[DualAnchorResponse.NoneAreImportant]);
				grid.LineFeed();
				// The Missing row appears only when at least one task lacked a dual-anchor answer.
				if (dicDualAnchorCounts[DualAnchorResponse.Missing] > 0)
				{
					text = dicDualAnchorText != null ? dicDualAnchorText[DualAnchorResponse.Missing] : "Missing";
					grid.Write(text, ReportGridAlignment.Left, ReportGridFontStyle.Normal, ReportGridCellStyles.RowHeader);
					grid.Write(dicDualAnchorCounts[DualAnchorResponse.Missing]);
					grid.LineFeed(1);
				}
				grid.LineFeed();
			}
			// direct binary
			if (AnchorMethod == AnchorMethod.DirectBinary || AnchorMethod == AnchorMethod.Both)
			{
				grid.Write("Anchored Scaling (Direct Binary Approach) Responses (percent greater than anchor)", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.HideRow | ReportGridCellStyles.FillRow);
				grid.LineFeed();
				for (int i = 0; i < ItemCount; i++)
				{
					grid.Write(string.Format("[{0}]", i + 1));
					// The denominator is respondents, not answers; 6 GreaterThan answers from 8
					// respondents prints 75.00%.
					grid.Write(string.Format("{0:F2}%", (aaiBinaryAnchorCounts[i, 1] / (double)iBuiltCount) * 100.0));
					grid.LineFeed();
				}
			}
		}

		/// <summary>
		/// Builds up to two tasks from one MaxDiff screen: a best task when best responses are
		/// included and a best answer exists, and likewise a worst task. Each has one row per shown
		/// item and a Y that is 1 at the chosen item's position.
		/// </summary>
		private IEnumerable<BuildRespondent.Task> CodeTask(Task task)
		{
			var lsTasks = new List<BuildRespondent.Task>();
			if (Responses != MaxDiffIncludedResponses.Worst && task.Best != -1)
			{
				var best_task = new BuildRespondent.Task();
				best_task.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.Items.Length, CodedParameterCount);
				best_task.Y = new double[task.Items.Length];
				for (int i = 0; i < task.Items.Length; i++)
				{
					var arr = Code(ItemCount, task.Items[i], AnchorMethod != AnchorMethod.None).ToArray();
					for (int p = 0; p < CodedParameterCount; p++)
						best_task.X[i][p] = arr[p];
				}
				best_task.Y[task.Items.IndexOf(it => it == task.Best)] = 1.0;
				lsTasks.Add(best_task);
			}
			if (Responses != MaxDiffIncludedResponses.Best && task.Worst != -1)
			{
				var worst_task = new BuildRespondent.Task();
				worst_task.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.Items.Length, CodedParameterCount);
				worst_task.Y = new double[task.Items.Length];
				for (int i = 0; i < task.Items.Length; i++)
				{
					// Worst rows are coded -1.0, so choosing the worst item is modelled as
					// choosing the alternative with the highest negated utility, meaning the
					// lowest actual utility.
					var arr = Code(ItemCount, task.Items[i], AnchorMethod != AnchorMethod.None, -1.0).ToArray();
					for (int p = 0; p < CodedParameterCount; p++)
						worst_task.X[i][p] = arr[p];
				}
				worst_task.Y[task.Items.IndexOf(it => it == task.Worst)] = 1.0;
				lsTasks.Add(worst_task);
			}
			return lsTasks;
		}

		/// <summary>
		/// Used for "all are important". It returns the normal tasks plus an extra worst-style task
		/// whose final all-zero row is the anchor. Choosing that row says the anchor ranks below
		/// every shown item.
		/// </summary>
		private IEnumerable<BuildRespondent.Task> CodeTaskAllImportant(Task task)
		{
			var lsTasks = new List<BuildRespondent.Task>();
			lsTasks.AddRange(CodeTask(task));
			// we need just one more row for "all are important"
			var task_row = new BuildRespondent.Task();
			task_row.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.Items.Length + 1, CodedParameterCount);
			task_row.Y = new double[task.Items.Length + 1];
			for (int i = 0; i < task.Items.Length; i++)
			{
				var arr = Code(ItemCount, task.Items[i], AnchorMethod != AnchorMethod.None, -1.0).ToArray();
				for (int p = 0; p < CodedParameterCount; p++)
					task_row.X[i][p] = arr[p];
			}
			// The final row is never filled, so it stays zero and acts as the anchor alternative.
			task_row.Y[task.Items.Length] = 1.0;
			lsTasks.Add(task_row);
			return lsTasks;
		}
		
		/// <summary>
		/// Used for "some are important". It matches CodeTask, except each task gets a trailing
		/// all-zero anchor row that is not chosen. The best item therefore beats the anchor, and
		/// the worst item falls below it.
		/// </summary>
		private IEnumerable<BuildRespondent.Task> CodeTaskSomeImportant(Task task)
		{
			var lsTasks = new List<BuildRespondent.Task>();
			if (Responses != MaxDiffIncludedResponses.Worst && task.Best != -1)
			{
				var best_task = new BuildRespondent.Task();
				best_task.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.Items.Length + 1, CodedParameterCount);
				best_task.Y = new double[task.Items.Length + 1];
				for (int i = 0; i < task.Items.Length; i++)
				{
					var arr = Code(ItemCount, task.Items[i], AnchorMethod != AnchorMethod.None).ToArray();
					for (int p = 0; p < CodedParameterCount; p++)
						best_task.X[i][p] = arr[p];
				}
				best_task.Y[task.Items.IndexOf(it => it == task.Best)] = 1.0;
				lsTasks.Add(best_task);
			}
			if (Responses != MaxDiffIncludedResponses.Best && task.Worst != -1)
			{
				var worst_task = new BuildRespondent.Task();
				worst_task.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.Items.Length + 1, CodedParameterCount);
				worst_task.Y = new double[task.Items.Length + 1];
				for (int i = 0; i < task.Items.Length; i++)
				{
					var arr = Code(ItemCount, task.Items[i], AnchorMethod != AnchorMethod.None, -1.0).ToArray();
					for (int p = 0; p < CodedParameterCount; p++)
						worst_task.X[i][p] = arr[p];
				}
				worst_task.Y[task.Items.IndexOf(it => it == task.Worst)] = 1.0;
				lsTasks.Add(worst_task);
			}
			return lsTasks;
		}

		/// <summary>
		/// Used for "none are important". It returns the normal tasks plus a best-style task in
		/// which the trailing anchor row is chosen, so the anchor beats every shown item.
		/// </summary>
		private IEnumerable<BuildRespondent.Task> CodeTaskNoneImportant(Task task)
		{
			var lsTasks = new List<BuildRespondent.Task>();
			lsTasks.AddRange(CodeTask(task));
			// we need just one more row for "none are important"
			var task_row = new BuildRespondent.Task();
			task_row.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.Items.Length + 1, CodedParameterCount);
			task_row.Y = new double[task.Items.Length + 1];
			for (int i = 0; i < task.Items.Length; i++)
			{
				var arr = Code(ItemCount, task.Items[i], AnchorMethod != AnchorMethod.None).ToArray();
				for (int p = 0; p < CodedParameterCount; p++)
					task_row.X[i][p] = arr[p];
			}
			task_row.Y[task.Items.Length] = 1.0;
			lsTasks.Add(task_row);
			return lsTasks;
		}

		/// <summary>
		/// Produces one coded row for an item: all zeros except the item's own column, which is set
		/// to code. The row has itemcount columns when anchored and itemcount-1 otherwise.
		/// </summary>
		private static IEnumerable<double> Code(int itemcount, int item, bool anchor, double code = 1.0)
		{
			var lsVals = new double[anchor ? itemcount : itemcount - 1];
			// Without an anchor, the last item's index equals the vector length, so its row stays
			// all zeros as the reference. For example, with 4 items, item 3 gives [0,0,0] and item
			// 1 gives [0,1,0].
			if (item < lsVals.Length) lsVals[item] = code;
			return lsVals;
		}
	}
}
