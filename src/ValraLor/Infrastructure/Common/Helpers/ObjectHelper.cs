using System;
using System.Linq.Expressions;

namespace ValraLor.Infrastructure.Common.Helpers
{
    public static class ObjectHelper
    {
        /// <summary>
        /// The name of the member that the expression reads, e.g. "Name" for x => x.Name. A value
        /// type member arrives wrapped in a conversion to object, which is unwrapped first.
        /// </summary>
        public static string GetMemberName<T>(Expression<Func<T, object>> member)
        {
            var body = member.Body;
            var conversion = body as UnaryExpression;
            if (conversion != null)
            {
                body = conversion.Operand;
            }

            return ((MemberExpression)body).Member.Name;
        }
    }
}
