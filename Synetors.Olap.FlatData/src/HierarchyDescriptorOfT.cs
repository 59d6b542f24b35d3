/*
 * Typed hierarchy descriptor whose source property is given as a lambda such as x => x.OrderDate.
 * The constructor checks the lambda and stores the property name in SourcePropertyName; everything
 * else is inherited from HierarchyDescriptor, and OriginDataType reports T.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Synetors.Olap.FlatData
{
    public sealed class HierarchyDescriptor<T> : HierarchyDescriptor
    {
        /// <summary>
        /// Accepts only a direct access to an instance property declared on T; any other shape
        /// throws ArgumentException with a resource message, and a null expression throws
        /// ArgumentNullException.
        /// </summary>
        public HierarchyDescriptor(Expression<Func<T, object>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            if (propertyExpression.NodeType != ExpressionType.Lambda)
            {
                throw new ArgumentException(SR.GetString("ExpressionLambdaExpected"));
            }

            // Body should be MemberExpression or UnaryExpression
            MemberExpression memberExpression = null;
            // For a value-type property the body is wrapped in a conversion to object, so x =>
            // x.Date becomes Convert(x.Date), and the member access is taken from the operand.
            UnaryExpression unaryExpression = propertyExpression.Body as UnaryExpression;

            // try to see if the lambda is for value type and extract the member expression from UnaryExpression
            if (unaryExpression != null)
            {
                memberExpression = unaryExpression.Operand as MemberExpression;
            }
            else
            {
                // if the lambda is not for value type - just cast it
                memberExpression = propertyExpression.Body as MemberExpression;
            }

            if (memberExpression == null)
            {
                throw new ArgumentException(SR.GetString("ExpressionLambdaMemberExpressionExpected"));
            }
            else
            {
                if (memberExpression.Member.MemberType != MemberTypes.Property)
                {
                    throw new ArgumentException(SR.GetString("ExpressionLambdaMemberExpressionWithPropertyAccessExpected"));
                }

                // GetAccessors returns only public accessors, so a property with no public getter
                // or setter is rejected below.
                var accessors = ((PropertyInfo)memberExpression.Member).GetAccessors();
                if (accessors != null && accessors.Length > 0)
                {
                    if (accessors[0].IsStatic)
                    {
                        throw new ArgumentException(SR.GetString("ExpressionLambdaToInstancePropertyExpected"));
                    }
                }
                else
                {
                    throw new ArgumentException(SR.GetString("ExpressionLambdaNoPropertyAccessorsFound"));
                }

                // Requires the declaring type to be exactly T, so a property inherited from a base
                // class of T throws here.
                if (memberExpression.Member.DeclaringType != typeof(T))
                {
                    throw new ArgumentException(SR.GetString("ExpressionLambdaDeclaringTypeAndDescriptorGenericParamMissmatch"));
                }

                SourcePropertyName = memberExpression.Member.Name;
            }
        }

        public Type OriginDataType
        {
            get
            {
                return typeof(T);
            }
        }
    }
}
