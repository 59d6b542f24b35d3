/*
 * Holds one respondent's estimation data and moves it to and from a single binary layout. The data
 * are an ID, a weight, optional demographics, per-level inclusion flags, utility constraints, and
 * tasks whose rows pair a design row in X with a response in Y. Serialize writes the layout to
 * either a memory-mapped view or a BinaryWriter stream, and Deserialize reads it back from a view
 * and returns the bytes consumed. GetSerializedSize predicts the length of the view form, so a
 * caller can size a view before writing. Counts are ints, constraint and task codes are shorts,
 * and weights and task values are doubles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;

using BRASATEC.Application;


namespace BRASATEC.Analysis.ACBC
{
	public class BuildRespondent : IMemoryMappedFileSerialization
	{
		public string ID { get; set; }
		public double Weight { get; set; }
		public double[] Demographics { get; set; }
		/// <summary>
		/// Holds one flag per attribute level, stored as one byte each.
		/// </summary>
		public bool[] IncludedLevels { get; set; }
		public Constraint[] Constraints { get; set; }
		public Task[] Tasks { get; set; }


		/// <summary>
		/// ID starts empty rather than null, so GetSerializedSize and Serialize, which encode it
		/// without a null check, work on a new instance; the weight defaults to 1.
		/// </summary>
		public BuildRespondent()
		{
			ID = String.Empty;
			Weight = 1.0;
		}


		/// <summary>
		/// Makes new arrays for demographics and included levels, and rebuilds constraints and
		/// tasks through their own Clone methods; null arrays stay null.
		/// </summary>
		public BuildRespondent Clone()
		{
			var resp = new BuildRespondent();

			resp.ID = ID.Copy();
			resp.Weight = Weight;

			if (Demographics != null)
				resp.Demographics = (double[])Demographics.Clone();

			if (IncludedLevels != null)
				resp.IncludedLevels = (bool[])IncludedLevels.Clone();

			if (Constraints != null)
				resp.Constraints = Constraints.Select(c => c.Clone()).ToArray();

			if (Tasks != null)
				resp.Tasks = Tasks.Select(t => t.Clone()).ToArray();

			return resp;
		}


        /// <summary>
        /// Represents a somewhat efficient storage class for a level task.
        /// </summary>
        public class Task
        {
            public TaskType Type { get; set; }
            /// <summary>
            /// Row r of X pairs with Y[r]. Serialization reads Y by X's row count, so Y needs at
            /// least that many entries.
            /// </summary>
            public double[][] X;
            public double[] Y;


            public Task Clone()
            {
                return new Task { Type = Type, X = X.Copy(), Y = (double[])Y.Clone() };
            }


            /// <summary>
            /// Counts the task's bytes without the row and column counts: two for the type, plus
            /// eight per X cell and per Y entry.
            /// </summary>
            public int MemorySize
            {
                get
                {
                    int i = 2 +                                                  // Type
                        X.RowCount() * X.ColumnCount() * sizeof(double) + Y.Length * sizeof(double);    // Task data
                    return i;
                }
            }


            /// <summary>
            /// Matches the task's part of the serialized layout: a two-byte type code, two int
            /// dimensions and the doubles. Example: 3 rows, 5 columns and 3 responses give 2 + 4 +
            /// 4 + 120 + 24 = 154.
            /// </summary>
            public int SerializedSize
            {
                get
                {
                    int i = 2 + sizeof(int) + sizeof(int) +                      // Type, rows, columns
                        X.RowCount() * X.ColumnCount() * sizeof(double) + Y.Length * sizeof(double);    // Task data
                    return i;
                }
            }
        }


		/// <summary>
		/// Adds up the byte length of the view layout. The ID length int is always counted, but the
		/// ID bytes only with includeid. IncludedLevels and Tasks must be non-null here, while null
		/// demographics or constraints add only their zero count.
		/// </summary>
		public int GetSerializedSize(bool includeid)
		{
			int i = sizeof(int);			// Always include length of ID field

			if (includeid)
				i += Encoding.UTF8.GetByteCount(ID);

			i += sizeof(double);

			i += sizeof(int);
			if (Demographics != null) i += sizeof(double) * Demographics.Length;

			i += sizeof(int);							// # of levels
			i += IncludedLevels.Length;

			i += sizeof(int);							// # of constraints
			// A level constraint takes four shorts (8 bytes); any other constraint takes three
			// shorts (6 bytes).
			if (Constraints != null) i += Constraints.Sum(c => (c.Type == ConstraintType.Level) ? 8 : 6);

			i += sizeof(int);							// # of tasks
			foreach (var task in Tasks) i += task.SerializedSize;

			return i;
		}


		public void Serialize(MemoryMappedViewAccessor va, bool bIncludeID)
		{
			// pos is the byte offset within the view. When the ID is excluded, its four-byte
			// length slot is skipped without writing, which leaves the view's existing bytes
			// there.
			long pos = 0;

			// ID
			if (bIncludeID)
			{
				byte[] bytearray = Encoding.UTF8.GetBytes(ID);
				va.Write(pos, bytearray.Length);
				pos += sizeof(int);
				va.WriteArray(pos, bytearray, 0, bytearray.Length);
				pos += bytearray.Length;
			}
			else
				pos += sizeof(int);

			// Weight
			va.Write(pos, Weight);
			pos += sizeof(double);

			// Demographics
			if (Demographics != null)
			{
				va.Write(pos, Demographics.Length);
				pos += sizeof(int);
				va.WriteArray(pos, Demographics, 0, Demographics.Length);
				pos += Demographics.Length * sizeof(double);
			}
			else
			{
				va.Write(pos, (int)0);
				pos += sizeof(int);
			}

            // Included attribute levels
            if (IncludedLevels != null)
            {
                // The flags are written with WriteArray and pos moves one byte per flag, matching
                // GetSerializedSize.
                va.Write(pos, IncludedLevels.Length);
                pos += sizeof(int);
                va.WriteArray(pos, IncludedLevels, 0, IncludedLevels.Length);
                pos += IncludedLevels.Length;
            }
            else
            {
                va.Write(pos, 0);
                pos += sizeof(int);
            }

			// Constraints
			if (Constraints != null)
			{
				va.Write(pos, Constraints.Length);
				pos += sizeof(int);

				foreach (var c in Constraints)
				{
					// A level constraint stores code 0, the attribute and two levels. Any other
					// type stores code 1, the attribute and a comparator code: 0 for GreaterThan,
					// 1 otherwise.
					if (c.Type == ConstraintType.Level)
					{
						va.Write(pos, (short)0);
						pos += sizeof(short);
						va.Write(pos, (short)c.Attribute);
						pos += sizeof(short);
						va.Write(pos, (short)c.Level1);
						pos += sizeof(short);
						va.Write(pos, (short)c.Level2);
						pos += sizeof(short);
					}
					else
					{
						va.Write(pos, (short)1);
						pos += sizeof(short);
						va.Write(pos, (short)c.Attribute);
						pos += sizeof(short);
						if (c.Comparator == ConstraintComparator.GreaterThan)
							va.Write(pos, (short)0);		// Greater -> low is better
						else
							va.Write(pos, (short)1);
						pos += sizeof(short);
					}
				}
			}
			else
			{
				va.Write(pos, (int)0);
				pos += sizeof(int);
			}

			// Tasks
			if (Tasks != null)
			{
				va.Write(pos, Tasks.Length);
				pos += sizeof(int);

				foreach (var task in Tasks)
				{
                    // Task types are coded 0 for BYO, 1 for Screener and 2 for Standard; pos moves
                    // past the code slot in every case.
                    switch (task.Type)
                    {
                        case TaskType.BYO:
                            va.Write(pos, (short)0);
                            break;
                        case TaskType.Screener:
                            va.Write(pos, (short)1);
                            break;
                        case TaskType.Standard:
                            va.Write(pos, (short)2);
                            break;
                    }
					pos += sizeof(short);

					int iRows = task.X.RowCount();
					va.Write(pos, iRows);
					pos += sizeof(int);
					int iCols = task.X.ColumnCount();
					va.Write(pos, iCols);
					pos += sizeof(int);

					// Rows are interleaved: each X row's doubles are followed by that row's Y
					// value.
					for (int r = 0; r < iRows; r++)
					{
						for (int c = 0; c < iCols; c++)
						{
							va.Write(pos, task.X[r][c]);
							pos += sizeof(double);
						}
						va.Write(pos, task.Y[r]);
						pos += sizeof(double);
					}
				}
			}
			else
			{
				va.Write(pos, (int)0);
				pos += sizeof(int);
			}
		}


		/// <summary>
		/// Writes the same layout to a stream, except that with bIncludeID false nothing is written
		/// for the ID, making the output four bytes shorter than GetSerializedSize(false).
		/// </summary>
		public void Serialize(BinaryWriter writer, bool bIncludeID)
		{
			// ID
			if (bIncludeID)
			{
				byte[] buffer = Encoding.UTF8.GetBytes(ID);
				writer.Write(buffer.Length);
				writer.Write(buffer);
			}

			// Weight
			writer.Write(Weight);

			// Demographics
			if (Demographics != null)
			{
				writer.Write(Demographics.Length);
				foreach (var d in Demographics) writer.Write(d);
			}
			else
				writer.Write(0);

            // Included attribute/levels
            if (IncludedLevels != null)
            {
                writer.Write(IncludedLevels.Length);
                // Convert.ToByte stores each flag as 1 or 0.
                foreach (var m in IncludedLevels) writer.Write(Convert.ToByte(m));
            } else 
                writer.Write(0);

			// Constraints
			if (Constraints != null)
			{
				writer.Write(Constraints.Length);
				foreach (var c in Constraints)
				{
					if (c.Type == ConstraintType.Level)
					{
						writer.Write((short)0);
						writer.Write((short)c.Attribute);
						writer.Write((short)c.Level1);
						writer.Write((short)c.Level2);
					}
					else
					{
						writer.Write((short)1);
						writer.Write((short)c.Attribute);
						if (c.Comparator == ConstraintComparator.GreaterThan)
							writer.Write((short)0);		// Greater -> low is better
						else
							writer.Write((short)1);
					}
				}
			}
			else
				writer.Write((int)0);

			// Tasks
			if (Tasks != null)
			{
				writer.Write(Tasks.Length);
				foreach (var t in Tasks)
				{
                    switch (t.Type)
                    {
                        case TaskType.BYO:
                            writer.Write((short)0);
                            break;
                        case TaskType.Screener:
                            writer.Write((short)1);
                            break;
                        case TaskType.Standard:
                            writer.Write((short)2);
                            break;
                    }

					int iRows = t.X.RowCount();
					writer.Write(iRows);
					int iCols = t.X.ColumnCount();
					writer.Write(iCols);
					for (int r = 0; r < iRows; r++)
					{
						for (int c = 0; c < iCols; c++)
							writer.Write(t.X[r][c]);
						writer.Write(t.Y[r]);
					}
				}
			}
			else
				writer.Write((int)0);
		}


		/// <summary>
		/// Reads the view layout from position 0 and returns the number of bytes consumed, so the
		/// caller can step to the next record. Zero counts produce null arrays, so empty arrays
		/// written by Serialize come back as null. With bIncludeID false, the ID slot is skipped
		/// and ID keeps its current value.
		/// </summary>
		public long Deserialize(MemoryMappedViewAccessor va, bool bIncludeID)
		{
			long pos = 0;

			// ID
			if (bIncludeID)
			{
				int il = va.ReadInt32(pos);
				pos += sizeof(int);
				var buffer = new byte[il];
				va.ReadArray(pos, buffer, 0, il);
				pos += il;
				ID = Encoding.UTF8.GetString(buffer); 
			}
			else
				pos += sizeof(int);

			// Weight
			Weight = va.ReadDouble(pos);
			pos += sizeof(double);

			// Demographics
			int i = va.ReadInt32(pos);
			pos += sizeof(int);
			if (i > 0)
			{
				Demographics = new double[i];
				va.ReadArray(pos, Demographics, 0, i);
				pos += Demographics.Length * sizeof(double);
			}
			else
				Demographics = null;

            // Included Levels
            int ib = va.ReadInt32(pos);
            pos += sizeof(int);
            if (ib > 0)
            {
                IncludedLevels = new bool[ib];
                va.ReadArray(pos, IncludedLevels, 0, ib);
                pos += IncludedLevels.Length;
            }
            else
                IncludedLevels = null;

			// Constraints
			i = va.ReadInt32(pos);
			pos += sizeof(int);
			if (i > 0)
			{
				Constraints = new Constraint[i];
				for (int j = 0; j < i; j++)
				{
					// Type 0 is read as a level constraint with Comparator set to GreaterThan,
					// because no comparator is stored for it. Any other type becomes a LinearZero
					// constraint, whose comparator code 0 means GreaterThan and any other value
					// LessThan.
					short type = va.ReadInt16(pos);
					pos += sizeof(short);

					int iAttribute = va.ReadInt16(pos);
					pos += sizeof(short);

					if (type == 0)
					{
						Constraints[j] = new Constraint { Type = ConstraintType.Level, Comparator = ConstraintComparator.GreaterThan, Attribute = iAttribute };
						Constraints[j].Level1 = va.ReadInt16(pos);
						pos += sizeof(short);
						Constraints[j].Level2 = va.ReadInt16(pos);
						pos += sizeof(short);
					}
					else
					{
						Constraints[j] = new Constraint { Type = ConstraintType.LinearZero, Attribute = iAttribute };
						int k = va.ReadInt16(pos);
						pos += sizeof(short);
						if (k == 0)
							Constraints[j].Comparator = ConstraintComparator.GreaterThan;		// Greater -> low is better
						else
							Constraints[j].Comparator = ConstraintComparator.LessThan;
					}
				}
			}
			else
				Constraints = null;

			// Tasks
			i = va.ReadInt32(pos);
			pos += sizeof(int);
			if (i > 0)
			{
				Tasks = new Task[i];
				for (int j = 0; j < i; j++)
				{
					Tasks[j] = new Task();
					int k = va.ReadInt16(pos);
					pos += sizeof(short);
                    // A code other than 0, 1 or 2 leaves Type at its default, but the position
                    // still advances past the code.
                    switch (k)
                    {
                        case 0:
                            Tasks[j].Type = TaskType.BYO;
                            break;
                        case 1:
                            Tasks[j].Type = TaskType.Screener;
                            break;
                        case 2:
                            Tasks[j].Type = TaskType.Standard;
                            break;
                    }

					int l = va.ReadInt32(pos);
					pos += sizeof(int);
					int m = va.ReadInt32(pos);
					pos += sizeof(int);
					// X is allocated l by m and Y gets l entries; both are filled row by row in
					// the interleaved order that Serialize writes.
					Tasks[j].X = CollectionExtensions.AllocateMatrix<double>(l, m);
					Tasks[j].Y = new double[l];

					for (int r = 0; r < l; r++)
					{
						for (int c = 0; c < m; c++)
						{
							Tasks[j].X[r][c] = va.ReadDouble(pos);
							pos += sizeof(double);
						}
						Tasks[j].Y[r] = va.ReadDouble(pos);
						pos += sizeof(double);
					}
				}
			}
			else
				Tasks = null;

			return pos;
		}
	}
}
