/*
 * Interface over an indexed list of constraints, with typed getters, setters and adders for each
 * of the three ConstraintType kinds: level, linear-zero and two-linears.
 */
namespace BRASATEC.Data.CBC
{
	public interface IConstraintInfo
	{
        int ConstraintCount { get; }
        Constraint[] Constraints { get; }
        ConstraintType GetConstraintType( int idx );
        LevelConstraint GetLevelConstraint( int idx );
        /// <summary>
        /// Each ref overload returns one constraint's fields as plain values instead of an object:
        /// an attribute and two levels here, an attribute and comparator for linear-zero, and two
        /// attributes with a comparator for two-linears.
        /// </summary>
        void GetLevelConstraint( int idx, ref int iAtt, ref int iLev1, ref int iLev2 );
        bool SetLevelConstraint( int idx, int iAtt, int iLev1, int iLev2 );
        bool AddLevelConstraint( int iAtt, int iLev1, int iLev2 );
        LinearZeroConstraint GetLinearZeroConstraint( int idx );
        void GetLinearZeroConstraint( int idx, ref int iAtt, ref ConstraintComparator comparator );
        bool SetLinearZeroConstraint( int idx, int iAtt, ConstraintComparator comparator );
        bool AddLinearZeroConstraint( int iAtt, ConstraintComparator comparator );
        TwoLinearsConstraint GetTwoLinearsConstraint( int idx );
        void GetTwoLinearsConstraint( int idx, ref int iAtt1, ref ConstraintComparator comparator, ref int iAtt2 );
        bool SetTwoLinearsConstraint( int idx, int iAtt1, ConstraintComparator comparator, int iAtt2 );
        bool AddTwoLinearsConstraint( int iAtt1, ConstraintComparator comparator, int iAtt2 );
        bool AddConstraint( Constraint con );
        bool RemoveConstraint( int idx );
    }
}
