using System.Text;

namespace Synetors.Olap
{
    /// <summary>
    /// A wrapper class that allows the association of display name information
    /// to existing label filter conditions.
    /// </summary>
    public abstract class LabelFilterConditionWrapper
    {
        #region Properties

        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public abstract int Order { get; }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public abstract LabelFilterCondition Condition { get; }

        #endregion // Properties

        #region Static Methods

        /// <summary>
        /// Resolves a label filter condition into a wrapper.
        /// </summary>
        public static LabelFilterConditionWrapper Resolve(LabelFilterCondition condition)
        {
            switch (condition)
            {
                // Each call creates a new instance, so wrappers are compared by reference unless a
                // subclass overrides equality.
                case LabelFilterCondition.Equals:
                    return new EqualsLabelFilterConditionWrapper();
                case LabelFilterCondition.DoesNotEqual:
                    return new DoesNotEqualLabelFilterConditionWrapper();
                case LabelFilterCondition.BeginsWith:
                    return new BeginsWithLabelFilterConditionWrapper();
                case LabelFilterCondition.DoesNotBeginWith:
                    return new DoesNotBeginWithLabelFilterConditionWrapper();
                case LabelFilterCondition.EndsWith:
                    return new EndsWithLabelFilterConditionWrapper();
                case LabelFilterCondition.DoesNotEndWith:
                    return new DoesNotEndWithLabelFilterConditionWrapper();
                case LabelFilterCondition.Contains:
                    return new ContainsLabelFilterConditionWrapper();
                case LabelFilterCondition.DoesNotContain:
                    return new DoesNotContainLabelFilterConditionWrapper();
                case LabelFilterCondition.GreaterThan:
                    return new GreaterThanLabelFilterConditionWrapper();
                case LabelFilterCondition.GreaterThanOrEqualTo:
                    return new GreaterThanOrEqualToLabelFilterConditionWrapper();
                case LabelFilterCondition.LessThan:
                    return new LessThanLabelFilterConditionWrapper();
                case LabelFilterCondition.LessThanOrEqualTo:
                    return new LessThanOrEqualToLabelFilterWrapper();
                case LabelFilterCondition.Between:
                    return new BetweenLabelFilterConditionWrapper();
                case LabelFilterCondition.NotBetween:
                    return new NotBetweenLabelFilterConditionWrapper();
                default:
                    return null;
            }
        }

        #endregion // Static Methods
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.Equals"/> condition
    /// </summary>
    public class EqualsLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 1; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_Equals"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.Equals; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.DoesNotEqual"/> condition
    /// </summary>
    public class DoesNotEqualLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 2; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_DoesNotEqual"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.DoesNotEqual; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.BeginsWith"/> condition
    /// </summary>
    public class BeginsWithLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 3; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_BeginsWith"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.BeginsWith; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.DoesNotBeginWith"/> condition
    /// </summary>
    public class DoesNotBeginWithLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 4; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_DoesNotBeginWith"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.DoesNotBeginWith; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.EndsWith"/> condition
    /// </summary>
    public class EndsWithLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 5; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_EndsWith"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.EndsWith; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.DoesNotEndWith"/> condition
    /// </summary>
    public class DoesNotEndWithLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 6; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_DoesNotEndWith"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.DoesNotEndWith; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.Contains"/> condition
    /// </summary>
    public class ContainsLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 7; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_Contains"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.Contains; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.DoesNotContain"/> condition
    /// </summary>
    public class DoesNotContainLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 8; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_DoesNotContain"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.DoesNotContain; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.GreaterThan"/> condition
    /// </summary>
    public class GreaterThanLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 9; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_GreaterThan"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.GreaterThan; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.GreaterThanOrEqualTo"/> condition
    /// </summary>
    public class GreaterThanOrEqualToLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 10; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_GreaterThanOrEqualTo"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.GreaterThanOrEqualTo; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.LessThan"/> condition
    /// </summary>
    public class LessThanLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 11; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_LessThan"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.LessThan; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.LessThanOrEqualTo"/> condition
    /// </summary>
    public class LessThanOrEqualToLabelFilterWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 12; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_LessThanOrEqualTo"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.LessThanOrEqualTo; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.Between"/> condition
    /// </summary>
    public class BetweenLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 13; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_Between"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.Between; }
        }
    }

    /// <summary>
    /// A wrapper for the <see cref="LabelFilterCondition.NotBetween"/> condition
    /// </summary>
    public class NotBetweenLabelFilterConditionWrapper : LabelFilterConditionWrapper
    {
        /// <summary>
        /// Gets the order of the label filter condition.
        /// </summary>
        public override int Order
        {
            get { return 14; }
        }

        /// <summary>
        /// Gets the display name of the label filter condition.
        /// </summary>
        public override string DisplayName
        {
            get { return SR.GetString("AF_NotBetween"); }
        }

        /// <summary>
        /// Gets the <see cref="LabelFilterCondition"/> associated to the
        /// label condition wrapper.
        /// </summary>
        public override LabelFilterCondition Condition
        {
            get { return LabelFilterCondition.NotBetween; }
        }
    }
}
