/*
 * Convenience methods that create a HierarchyLevelDescriptor and append it to a hierarchy's
 * LevelDescriptors, so levels are added in call order. Overloads on HierarchyDescriptor<T> take
 * the type from the descriptor. Overloads on the non-generic HierarchyDescriptor first check that
 * its AppliesToPropertiesOfType is exactly T.
 */
using System.Linq.Expressions;

namespace Synetors.Olap.FlatData
{
    public static class HiearachyExtensions
    {
        public static void AddLevel<T>(this HierarchyDescriptor<T> hierarhyDescriptor, Expression<System.Func<T, object>> expr, string levelName)
        {
            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor(expr, levelName);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        public static void AddLevel<T>(this HierarchyDescriptor<T> hierarhyDescriptor, Expression<System.Func<T, object>> expr, string levelName, Expression<System.Func<T, object>> userDataExpr)
        {
            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor(expr, levelName, userDataExpr);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        /// <summary>
        /// The check requires an exact type match: a subclass or base of T throws
        /// ArgumentException, and so does an AppliesToPropertiesOfType left null.
        /// </summary>
        public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor, Expression<System.Func<T, object>> expr, string levelName)
        {
            if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof(T))
            {
                throw new System.ArgumentException(SR.GetString("DescriptorAppliesToPropertiesOfTypeMissmatch"));
            }

            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor(expr, levelName);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        /// <summary>
        /// Defines the level by a dotted property path instead of a lambda; the lambda is built
        /// later from the path against the runtime type of the data.
        /// </summary>
        public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor, string levelExpressionPath, string levelName)
        {
            if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof(T))
            {
                throw new System.ArgumentException(SR.GetString("DescriptorAppliesToPropertiesOfTypeMissmatch"));
            }

            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor()
            {
                LevelExpressionPath = levelExpressionPath,
                LevelName = levelName
            };
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        /// <summary>
        /// Stores data as a constant returned for every instance; passing null leaves the level
        /// without a constant, so it falls back to resolving an expression.
        /// </summary>
        public static void AddLevel(this HierarchyDescriptor hierarhyDescriptor, object data, string levelName)
        {
            HierarchyLevelDescriptor levelDescriptor = new HierarchyLevelDescriptor(data, levelName);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }
    }
}
