/*
 * Defines how one hierarchy level reads its value from a data object: from a constant, from a
 * given lambda, or from a dotted property path turned into a lambda against the object's runtime
 * type. The level, user-data and order-by-key lambdas are each compiled on first use, and the
 * cached delegate is called with DynamicInvoke for every instance. Every getter returns null for a
 * null instance, and constant data takes precedence over any expression.
 */
using System;
using System.Linq.Expressions;

namespace Synetors.Olap.FlatData
{
    public class HierarchyLevelDescriptor
    {
        /// <summary>
        /// Non-null only when set through the internal constructor; a non-null value makes
        /// IsConstantDataExpression true.
        /// </summary>
        private object _constantDataObject;

        /// <summary>
        /// Compiled lazily from LevelExpression and never rebuilt, so assigning LevelExpression
        /// after the first GetDataFromInstance call does not change results.
        /// </summary>
        private Delegate _levelExpressionDelegate;
        private Delegate _orderByKeyExpressionDelegate;
        private Delegate _userDataExpressionDelegate;
        
        /// <summary>
        /// New levels allow a null-data member, named "N/A" by default.
        /// </summary>
        public HierarchyLevelDescriptor()
        {
            AllowNullDataLevelMember = true;
            NullDataLevelMemberName = "N/A";
        }

        public HierarchyLevelDescriptor(LambdaExpression levelExpression, string levelName)
            : this()
        {
            LevelExpression = levelExpression;
            LevelName = levelName;
        }

        public HierarchyLevelDescriptor(LambdaExpression levelExpression, string levelName, LambdaExpression userDataExpression)
            : this()
        {
            LevelExpression = levelExpression;
            UserDataExpression = userDataExpression;
            LevelName = levelName;
        }

        internal HierarchyLevelDescriptor(object constantData, string levelName)
            : this()
        {
            _constantDataObject = constantData;
            LevelName = levelName;
        }

        public string LevelName { get; set; }

        public string LevelDisplayName { get; set; }

        public string DisplayFormat { get; set; }

        public string Description { get; set; }

        public LambdaExpression LevelExpression { get; set; }

        public LambdaExpression OrderByKeyExpression { get; set; }

        public string LevelExpressionPath { get; set; }

        public LambdaExpression UserDataExpression { get; set; }

        public bool AllowNullDataLevelMember { get; set; }

        public string NullDataLevelMemberName { get; set; }

        protected internal bool IsConstantDataExpression { get { return _constantDataObject != null; } }

        public object GetDataFromInstance(object instance)
        {
            if (instance == null)
            {
                return null;
            }

            if (IsConstantDataExpression)
            {
                return _constantDataObject;
            }

            // With no lambda given, one is built from LevelExpressionPath using the type of the
            // first instance seen; later instances reuse it, so they must be compatible with that
            // type.
            if (LevelExpression == null)
            {
                LevelExpression = ResolveLambdaExpression(instance.GetType());
            }

            if (_levelExpressionDelegate == null)
            {
                _levelExpressionDelegate = LevelExpression.Compile();
            }

            // DynamicInvoke wraps any exception thrown by the level expression in a
            // TargetInvocationException.
            return _levelExpressionDelegate.DynamicInvoke(instance);
        }

        public object GetUserDataFromInstance(object instance)
        {
            if (instance == null)
            {
                return null;
            }

            if (this.UserDataExpression != null)
            {
                if (_userDataExpressionDelegate == null)
                {
                    _userDataExpressionDelegate = this.UserDataExpression.Compile();
                }

                return _userDataExpressionDelegate.DynamicInvoke(instance);
            }

            return null;
        }   

        public object GetOrderByKeyFromInstance(object instance)
        {
            if (instance == null)
            {
                return null;
            }

            if (this.OrderByKeyExpression != null)
            {
                if (_orderByKeyExpressionDelegate == null)
                {
                    _orderByKeyExpressionDelegate = this.OrderByKeyExpression.Compile();
                }

                return _orderByKeyExpressionDelegate.DynamicInvoke(instance);
            }

            return null;
        }

        public void ResolveLevelExpression(Type type)
        {
            if (LevelExpression == null)
            {
                LevelExpression = ResolveLambdaExpression(type);
            }
        }

        /// <summary>
        /// A null path gives a lambda that returns the constant data or, when there is none,
        /// LevelName; an empty path returns the object itself.
        /// </summary>
        private LambdaExpression ResolveLambdaExpression(Type dynamicType)
        {
            ParameterExpression param = Expression.Parameter(dynamicType, "dataObject");

            if (LevelExpressionPath == null)
            {
                object levelData = _constantDataObject ?? LevelName;
                ConstantExpression constant = Expression.Constant(levelData);
                return Expression.Lambda(constant, param);
            }

            if (LevelExpressionPath == string.Empty)
            {
                return Expression.Lambda(param, param);
            }

            // Each dot-separated segment becomes one property access, so "Date.Year" gives
            // dataObject.Date.Year.
            string[] levelPaths = LevelExpressionPath.Split(new char[] { '.' });
            string currentPath = levelPaths[0];

            // The loop climbs the base types while each still exposes the first property, so the
            // parameter type becomes the most basic ancestor that has it. For Sale derived from
            // Entity, with Date declared on Entity, the lambda is built over Entity and still
            // accepts Sale objects.
            System.Reflection.PropertyInfo propertyInfo = dynamicType.GetProperty(currentPath);
            var levelType = dynamicType;
            while (propertyInfo != null && levelType.BaseType != null)
            {
                propertyInfo = levelType.BaseType.GetProperty(currentPath);
                if(propertyInfo != null)
                    levelType = levelType.BaseType;
            }

            // Replaces the parameter created above. If dynamicType lacks the first property,
            // levelType stays dynamicType and Expression.Property throws ArgumentException.
            param = Expression.Parameter(levelType, "dataObject");
            MemberExpression memberExpression = Expression.Property(param, levelPaths[0]);
            for (int i = 1; i < levelPaths.Length; i++)
            {
                memberExpression = Expression.Property(memberExpression, levelPaths[i]);
            }

            return Expression.Lambda(memberExpression, param);
        }
    }
}
