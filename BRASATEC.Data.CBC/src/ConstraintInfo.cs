using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using BRASATEC.Data.Conjoint;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Represents a set of level constraints for a CBC project (computerized conjoint analysis).  Since
	/// the current CBC program does not support question constraints, this structure does not
	/// support question constraints either.
	/// </summary>
	public class ConstraintInfo : IConstraintInfo, ISupportDirtyEvents, ISupportErrorQueries
	{
		private bool bIsDirty;

		/// <summary>
		/// Load/save the enabled flag.
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// Freeze-dries the constraints to an array for saving.
		/// </summary>
		public Constraint[] Constraints
		{
			// Returns a copy, so changes made to the returned array do not reach the stored list.
			get { return lstConstraints.ToArray(); }
			// Copies the incoming array into a new list. A null value throws
			// ArgumentNullException, and this setter never marks the info dirty.
			set { lstConstraints = new List<Constraint>(value); }
		}

		/// <summary>
		/// Stored indices are 1-based. The public Get/Set/Add methods take and return 0-based
		/// indices and convert by adding or subtracting one.
		/// </summary>
		private List<Constraint> lstConstraints = new List<Constraint>();

		/// <summary>
		/// Constructor.
		/// </summary>
		public ConstraintInfo()
		{
		}

		/// <summary>
		/// The number of constraints in the collection.
		/// </summary>
		public int ConstraintCount
		{
			get
			{
				return lstConstraints.Count;
			}
		}

		/// <summary>
		/// The type of a constraint.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <returns>The constraint type.</returns>
		public ConstraintType GetConstraintType(int idx)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			return lstConstraints[idx].Type;
		}

		/// <summary>
		/// Gets information for a level constraint.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <returns>The constraint.</returns>
		public LevelConstraint GetLevelConstraint(int idx)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			// Returns null, without throwing, when the constraint at idx is of another type.
			return lstConstraints[idx] as LevelConstraint;
		}

		/// <summary>
		/// Gets information for a level constraint.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <param name="iAtt">Index to the attribute for the constraint.</param>
		/// <param name="iLev1">Index to the first attribute level for the constraint.</param>
		/// <param name="iLev2">Index to the second attribute level for the constraint.</param>
		public void GetLevelConstraint(int idx, ref int iAtt, ref int iLev1, ref int iLev2)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			// Unlike the single-argument overload, a constraint of the wrong type throws here
			// instead of returning null.
			if (!(lstConstraints[idx] is LevelConstraint))
			{
				throw new ArgumentException();
			}

			LevelConstraint constraint = lstConstraints[idx] as LevelConstraint;

			// Converts the stored 1-based values back to the 0-based indices callers use. For
			// example, a stored 3 comes back as 2.
			iAtt = constraint.Attribute - 1;
			iLev1 = constraint.Level1 - 1;
			iLev2 = constraint.Level2 - 1;
		}

		/// <summary>
		/// Modifies the constraint at the given index.
		/// </summary>
		/// <param name="idx">The index of the constraint.</param>
		/// <param name="iAtt">The index of the attribute for this constraint.</param>
		/// <param name="iLev1">The index of the first attribute level.</param>
		/// <param name="iLev2">The index of the second attribute level.</param>
		/// <returns>Returns true if the constraint information was modified.</returns>
		public bool SetLevelConstraint(int idx, int iAtt, int iLev1, int iLev2)
		{
			// Change the constraint info

			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			if (lstConstraints[idx] is LevelConstraint)
			{
				LevelConstraint catt = lstConstraints[idx] as LevelConstraint;
				// Compares in 1-based form, so a call with unchanged values does not set the dirty
				// flag.
				if (iAtt + 1 != catt.Attribute || iLev1 + 1 != catt.Level1 || iLev2 + 1 != catt.Level2)
				{
					// Modify level constraint
					catt.Attribute = iAtt + 1;
					catt.Level1 = iLev1 + 1;
					catt.Level2 = iLev2 + 1;

					SetDirty();
				}
			}
			else
			{
				// A constraint of another type at this index is replaced outright. It is not
				// converted.
				lstConstraints[idx] = new LevelConstraint(iAtt + 1, iLev1 + 1, iLev2 + 1);

				SetDirty();
			}

			// Reports the overall dirty flag, not just this call's change. It is true even when
			// nothing changed, if the info was already dirty.
			return bIsDirty;
		}

		/// <summary>
		/// Adds a level constraint.
		/// </summary>
		/// <param name="iAtt">The index of the attribute for this constraint.</param>
		/// <param name="iLev1">The index of the first attribute level.</param>
		/// <param name="iLev2">The index of the second attribute level.</param>
		/// <returns>Returns true if the constraint was added.</returns>
		public bool AddLevelConstraint(int iAtt, int iLev1, int iLev2)
		{
			lstConstraints.Add(new LevelConstraint(iAtt + 1, iLev1 + 1, iLev2 + 1));
			SetDirty();

			return bIsDirty;
		}

		/// <summary>
		/// Gets information for a linear zero constraint.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <returns>The constraint.</returns>
		public LinearZeroConstraint GetLinearZeroConstraint(int idx)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			// Returns null, without throwing, when the constraint at idx is of another type.
			return lstConstraints[idx] as LinearZeroConstraint;
		}

		/// <summary>
		/// Gets information for a linear zero constraint.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <param name="iAtt">Index to the attribute for the constraint.</param>
		/// <param name="comparator">Comparator relationship for the constraint.</param>
		public void GetLinearZeroConstraint(int idx, ref int iAtt, ref ConstraintComparator comparator)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			if (!(lstConstraints[idx] is LinearZeroConstraint))
			{
				throw new ArgumentException();
			}

			LinearZeroConstraint constraint = lstConstraints[idx] as LinearZeroConstraint;

			iAtt = constraint.Attribute - 1;
			comparator = constraint.Comparator;
		}

		/// <summary>
		/// Modifies the constraint at the given index.
		/// </summary>
		/// <param name="idx">The index of the constraint.</param>
		/// <param name="iAtt">The index of the attribute for this constraint.</param>
		/// <param name="comparator">Comparator relationship for the constraint.</param>
		/// <returns>Returns true if the constraint information was modified.</returns>
		public bool SetLinearZeroConstraint(int idx, int iAtt, ConstraintComparator comparator)
		{
			// Change the constraint info

			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			if (lstConstraints[idx] is LinearZeroConstraint)
			{
				LinearZeroConstraint catt = lstConstraints[idx] as LinearZeroConstraint;
				// Compares in 1-based form, so a call with unchanged values does not set the dirty
				// flag.
				if (iAtt + 1 != catt.Attribute || comparator != catt.Comparator)
				{
					// Modify constraint
					catt.Attribute = iAtt + 1;
					catt.Comparator = comparator;

					SetDirty();
				}
			}
			else
			{
				// A constraint of another type at this index is replaced outright.
				lstConstraints[idx] = new LinearZeroConstraint(iAtt + 1, comparator);

				SetDirty();
			}

			// Reports the overall dirty flag, which may already have been set before this call.
			return bIsDirty;
		}

		/// <summary>
		/// Adds a linear zero constraint.
		/// </summary>
		/// <param name="iAtt">The index of the attribute for this constraint.</param>
		/// <param name="comparator">Comparator relationship for the constraint.</param>
		/// <returns>Returns true if the constraint was added.</returns>
		public bool AddLinearZeroConstraint(int iAtt, ConstraintComparator comparator)
		{
			lstConstraints.Add(new LinearZeroConstraint(iAtt + 1, comparator));
			SetDirty();

			return bIsDirty;
		}

		/// <summary>
		/// Gets information for two linear constraints.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <returns>The constraint.</returns>
		public TwoLinearsConstraint GetTwoLinearsConstraint(int idx)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			// Returns null, without throwing, when the constraint at idx is of another type.
			return lstConstraints[idx] as TwoLinearsConstraint;
		}

		/// <summary>
		/// Gets information for two linear constraint.
		/// </summary>
		/// <param name="idx">Index to the constraint.</param>
		/// <param name="iAtt1">Index to the first attribute for the constraint.</param>
		/// <param name="comparator">Comparator relationship for the constraint.</param>
		/// <param name="iAtt2">Index to the second attribute for the constraint.</param>
		public void GetTwoLinearsConstraint(int idx, ref int iAtt1, ref ConstraintComparator comparator, ref int iAtt2)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			if (!(lstConstraints[idx] is TwoLinearsConstraint))
			{
				throw new ArgumentException();
			}

			TwoLinearsConstraint constraint = lstConstraints[idx] as TwoLinearsConstraint;

			iAtt1 = constraint.Attribute1 - 1;
			comparator = constraint.Comparator;
			iAtt2 = constraint.Attribute2 - 1;
		}

		/// <summary>
		/// Modifies the constraint at the given index.
		/// </summary>
		/// <param name="idx">The index of the constraint.</param>
		/// <param name="iAtt1">The index of the first attribute for this constraint.</param>
		/// <param name="comparator">Comparator relationship for the constraint.</param>
		/// <param name="iAtt2">The index of the second attribute for this constraint.</param>
		/// <returns>Returns true if the constraint information was modified.</returns>
		public bool SetTwoLinearsConstraint(int idx, int iAtt1, ConstraintComparator comparator, int iAtt2)
		{
			// Change the constraint info

			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			if (lstConstraints[idx] is TwoLinearsConstraint)
			{
				TwoLinearsConstraint catt = lstConstraints[idx] as TwoLinearsConstraint;
				// Compares in 1-based form, so a call with unchanged values does not set the dirty
				// flag.
				if (iAtt1 + 1 != catt.Attribute1 || comparator != catt.Comparator || iAtt2 + 1 != catt.Attribute2)
				{
					// Modify constraint
					catt.Attribute1 = iAtt1 + 1;
					catt.Comparator = comparator;
					catt.Attribute2 = iAtt2 + 1;

					SetDirty();
				}
			}
			else
			{
				// A constraint of another type at this index is replaced outright.
				lstConstraints[idx] = new TwoLinearsConstraint(iAtt1 + 1, comparator,  iAtt2 + 1);

				SetDirty();
			}

			// Reports the overall dirty flag, which may already have been set before this call.
			return bIsDirty;
		}

		/// <summary>
		/// Adds a two-linears constraint.
		/// </summary>
		/// <param name="iAtt1">The index of the first attribute for this constraint.</param>
		/// <param name="comparator">Comparator relationship for the constraint.</param>
		/// <param name="iAtt2">The index of the second attribute for this constraint.</param>
		/// <returns>Returns true if the constraint was added.</returns>
		public bool AddTwoLinearsConstraint(int iAtt1, ConstraintComparator comparator, int iAtt2)
		{
			lstConstraints.Add(new TwoLinearsConstraint(iAtt1 + 1, comparator, iAtt2 + 1));
			SetDirty();

			return bIsDirty;
		}

		/// <summary>
		/// Adds a filled-in constraint.
		/// </summary>
		/// <param name="con">The constraint.</param>
		/// <returns>Returns true if the constraint was added.</returns>
		public bool AddConstraint(Constraint con)
		{
			// Stores the constraint as given, with no index shift. Its indices must therefore
			// already be 1-based.
			lstConstraints.Add(con);
			SetDirty();

			return bIsDirty;
		}

		/// <summary>
		/// Remove a single constraint by index.
		/// </summary>
		/// <param name="idx">Index to the constraint to remove.</param>
		/// <returns>Returns true if the constraint information was removed.</returns>
		public bool RemoveConstraint(int idx)
		{
			if (idx < 0 || idx >= lstConstraints.Count)
			{
				throw new ArgumentException();
			}

			lstConstraints.RemoveAt(idx);
			SetDirty();

			return bIsDirty;
		}

		private event DirtyEventHandler eventDirtyChanged;

		/// <summary>
		/// Called whenever dirty status changes.
		/// </summary>
		public event DirtyEventHandler DirtyChanged
		{
			add
			{
				// Skips a handler that is already subscribed, so each handler runs at most once
				// per change.
				if ((eventDirtyChanged == null) || !(from del in eventDirtyChanged.GetInvocationList() where del == value select del).Any())
				{
					eventDirtyChanged += value;
				}
			}
			remove
			{
				eventDirtyChanged -= value;
			}
		}

		/// <summary>
		/// Indicates whether the constraint information has been modified.
		/// </summary>
		public bool IsDirty
		{
			get { return bIsDirty; }
		}

		/// <summary>
		/// Marks the constraint information as dirty.
		/// </summary>
		public void SetDirty()
		{
			// Always leaves the flag true. The event fires on every call, even when the flag was
			// already set.
			bIsDirty |= true;

			if (eventDirtyChanged != null)
			{
				// Always passes Dirty here, because the flag was just set.
				eventDirtyChanged(this, bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
			}
		}

		/// <summary>
		/// Clears the dirty flag.
		/// </summary>
		public void ClearDirty()
		{
			bIsDirty = false;

			if (eventDirtyChanged != null)
			{
				// Always passes NotDirty, and fires even if the flag was already clear.
				eventDirtyChanged(this, bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
			}
		}

		// Checks whether the level constraints lead from level b back to level a
		private bool LevelConstraintCycleCheck(IEnumerable<LevelConstraint> constraints, int att, int a, int b)
		{
			// Follows each edge Level1 -> Level2 within one attribute, starting from level b.
			// Reaching level a means a cycle.
			var level1 = constraints.Where(x => x.Attribute == att && x.Level1 == b);
			foreach (var l in level1)
			{
				// Drops the edge just followed from the set before recursing. This keeps a cycle
				// from recursing forever, because each path uses an edge at most once. The cost
				// can grow quickly with many constraints.
				if (l.Level2 == a || LevelConstraintCycleCheck(constraints.Where(y => y != l), att, a, l.Level2))
				{
					return true;
				}
			}

			return false;
		}

		// Checks whether the linear constraints lead from attribute b back to attribute a
		private bool LinearConstraintCycleCheck(IEnumerable<TwoLinearsConstraint> constraints, int a, int b)
		{
			// Follows each edge Attribute1 -> Attribute2 starting from attribute b. Reaching
			// attribute a means a cycle.
			var level1 = constraints.Where(x => x.Attribute1 == b);
			foreach (var l in level1)
			{
				// Drops the edge just followed before recursing, so a path never reuses an edge
				// and the search ends.
				if (l.Attribute2 == a || LinearConstraintCycleCheck(constraints.Where(y => y != l), a, l.Attribute2))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Performs error checking of constraint information.
		/// </summary>
		/// <param name="obj">An object indicating the CBC project.</param>
		/// <returns>A list of errors.</returns>
		public IEnumerable<ErrorQueryInfo> QueryErrors(object obj)
		{
			var errors = new ErrorQueryList();

			// A disabled constraint set reports no errors at all.
			if (Enabled)
			{
				// obj must implement IAttributeInfo; otherwise the cast throws
				// InvalidCastException. The cast runs only when Enabled is set.
				var cbc = (IAttributeInfo)obj;

				// Check for circular logic involving level constraints
				var levelCons = new List<LevelConstraint>();

				// Normalizes every level constraint to one edge direction, so that cycles can be
				// found by following edges the same way. A GreaterThan rule 2 > 5 becomes the edge
				// (5, 2); any other comparator keeps (Level1, Level2).
				foreach (var lc in lstConstraints.Where(c => c is LevelConstraint).Cast<LevelConstraint>())
				{
					if (lc.Comparator == ConstraintComparator.GreaterThan)
					{
						levelCons.Add(new LevelConstraint(lc.Attribute, lc.Level2, lc.Level1));
					}
					else
					{
						levelCons.Add(new LevelConstraint(lc.Attribute, lc.Level1, lc.Level2));
					}
				}

				foreach (var lc in levelCons)
				{
					// Checks whether the edge's target leads back to its own source.
					if (LevelConstraintCycleCheck(levelCons, lc.Attribute, lc.Level1, lc.Level2))
					{
						errors.Add("The constraints contain circular logic involving attribute '{0}', level '{1}'.",
							cbc.GetAttributeLabel(lc.Attribute - 1),
							cbc.GetAttributeLevelLabel(lc.Attribute - 1, lc.Level1 - 1));
						// Only the first level cycle found is reported.
						break;
					}
				}

				// Check for circular logic involving linear constraints
				var linCons = new List<TwoLinearsConstraint>();

				foreach (var lc in lstConstraints.Where(c => c is TwoLinearsConstraint).Cast<TwoLinearsConstraint>())
				{
					// Same normalization for linear pairs. A GreaterThan rule A1 > A2 becomes the
					// edge A2 -> A1, and any other comparator keeps A1 -> A2.
					if (lc.Comparator == ConstraintComparator.GreaterThan)
					{
						linCons.Add(new TwoLinearsConstraint(lc.Attribute2, ConstraintComparator.GreaterThan, lc.Attribute1));
					}
					else
					{
						linCons.Add(new TwoLinearsConstraint(lc.Attribute1, ConstraintComparator.GreaterThan, lc.Attribute2));
					}
				}

				foreach (var lc in linCons)
				{
					if (LinearConstraintCycleCheck(linCons, lc.Attribute1, lc.Attribute2))
					{
						errors.Add("The constraints contain circular logic involving attribute '{0}'.", 
							cbc.GetAttributeLabel(lc.Attribute1 - 1));
						// Only the first linear cycle found is reported.
						break;
					}
				}
			}

			return errors;
		}
	}
}
