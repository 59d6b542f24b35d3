using System;
using System.Xml.Serialization;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Represents a single constraint.
	/// </summary>
	[XmlInclude(typeof(LevelConstraint))]
	[XmlInclude(typeof(LinearZeroConstraint))]
	[XmlInclude(typeof(TwoLinearsConstraint))]
	public abstract class Constraint
	{
		/// <summary>
		/// The comparator for this constraint.
		/// </summary>
		public ConstraintComparator Comparator { get; set; }

		/// <summary>
		/// The type of this constraint.
		/// </summary>
		[XmlIgnore]
		public ConstraintType Type { get; protected set; }

		/// <summary>
		/// Builds a constraint from three integers.
		/// </summary>
		/// <param name="iField1">The first integer.</param>
		/// <param name="iField2">The second integer.</param>
		/// <param name="iField3">The third integer.</param>
		/// <returns>The imported constraint.</returns>
		public static Constraint Import(int iField1, int iField2, int iField3)
		{
			// A third field of zero marks a rule against zero. Any other value marks a level pair.
			if (iField3 == 0)
			{
				// Linear zero constraint
				return new LinearZeroConstraint(iField1, (ConstraintComparator)(iField2 > 0 ? 1 : 0));
			}
			else
			{
				// Level constraint
				return new LevelConstraint(iField1, iField2, iField3);
			}
		}
	}

	/// <summary>
	/// Represents a constraint for a pair of levels in a single attribute.
	/// </summary>
	public class LevelConstraint : Constraint
	{
		/// <summary>
		/// Index for the attribute.
		/// </summary>
		public int Attribute { get; set; }

		/// <summary>
		/// Index for the first level.
		/// </summary>
		public int Level1 { get; set; }

		/// <summary>
		/// Index for the second level.
		/// </summary>
		public int Level2 { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public LevelConstraint()
		{
			// Level constraints default to GreaterThan. The cycle check in QueryErrors treats that
			// comparator as reversing the edge direction.
			Type = ConstraintType.Level;
			// The parameterless constructor is needed by XmlSerializer. Type is not serialized,
			// because it is ignored in XML, so it must be set here for deserialized objects.
			Comparator = ConstraintComparator.GreaterThan;
		}

		/// <summary>
		/// Constructor with initialization.
		/// </summary>
		/// <param name="iAtt">Index of attribute for this constraint.</param>
		/// <param name="iLev1">Index of the first attribute level.</param>
		/// <param name="iLev2">Index of the second attribute level.</param>
		public LevelConstraint(int iAtt, int iLev1, int iLev2)
		{
			Type = ConstraintType.Level;
			Comparator = ConstraintComparator.GreaterThan;

			Attribute = iAtt;
			Level1 = iLev1;
			Level2 = iLev2;
		}
	}

	/// <summary>
	/// Represents a constraint involving at least one linear attribute
	/// </summary>
	public class LinearZeroConstraint : Constraint
	{
		/// <summary>
		/// Index for the attribute.
		/// </summary>
		public int Attribute { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public LinearZeroConstraint()
		{
			// The comparator is left at the enum default. XmlSerializer sets it afterwards on
			// load.
			Type = ConstraintType.LinearZero;
		}

		/// <summary>
		/// Constructor with initialization.
		/// </summary>
		/// <param name="iAtt">Index of attribute for this constraint.</param>
		/// <param name="enumComparator">Comparator relationship for the constraint.</param>
		public LinearZeroConstraint(int iAtt, ConstraintComparator enumComparator)
		{
			Type = ConstraintType.LinearZero;
			Comparator = enumComparator;
			Attribute = iAtt;
		}
	}

	/// <summary>
	/// Represents a constraint involving two linear attributes
	/// </summary>
	public class TwoLinearsConstraint : Constraint
	{
		/// <summary>
		/// Index to the first attribute.
		/// </summary>
		public int Attribute1 { get; set; }

		/// <summary>
		/// Index to the second attribute.
		/// </summary>
		public int Attribute2 { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public TwoLinearsConstraint()
		{
			// The comparator is left at the enum default. Type must be set here because it is not
			// serialized.
			Type = ConstraintType.TwoLinears;
		}

		/// <summary>
		/// Constructor with initialization.
		/// </summary>
		/// <param name="iAtt1">Index of the first attribute for this constraint.</param>
		/// <param name="enumComparator">Comparator relationship for the constraint.</param>
		/// <param name="iAtt2">Index of the second attribute for this constraint.</param>
		public TwoLinearsConstraint(int iAtt1, ConstraintComparator enumComparator, int iAtt2)
		{
			Type = ConstraintType.TwoLinears;
			Comparator = enumComparator;
			Attribute1 = iAtt1;
			Attribute2 = iAtt2;
		}
	}
}
