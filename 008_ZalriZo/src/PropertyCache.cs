using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

/// <summary>
/// Provides access to the serialization members of a .NET type.
/// </summary>
internal sealed class PropertyCache
{
    /// <summary>
    /// Gets a serialization type object for the specified type.
    /// </summary>
    /// <param name="type">The type whose serialization members will be exposed.</param>
    /// <returns>A <see cref="PropertyCache"/> object that wraps the <paramref name="type"/>.</returns>
    internal static PropertyCache GetCached(Type type)
    {
        // The single lock guards both the lookup and the insert, so two threads asking for the
        // same type never build two caches or hit a duplicate-key error on Add.
        lock (cacheLock)
        {
            PropertyCache result;
            if (!cache.TryGetValue(type, out result))
            {
                result = new PropertyCache(type);
                cache.Add(type, result);
            }

            return result;
        }
    }

    /// <summary>
    /// Provides access to <see cref="PropertyCache.PropertyAccessor"/> objects that wrap the individual members of the <see cref="PropertyCache"/> type.
    /// </summary>
    internal IEnumerable<PropertyCache.PropertyAccessor> Properties => properties;

    private static readonly Dictionary<Type, PropertyCache> cache = new Dictionary<Type, PropertyCache>();
    private static readonly object cacheLock = new object();
    private readonly List<PropertyCache.PropertyAccessor> properties = new List<PropertyCache.PropertyAccessor>();
    private readonly Dictionary<QualifiedName, PropertyCache.PropertyAccessor> propertiesByKey = new Dictionary<QualifiedName, PropertyCache.PropertyAccessor>();

    /// <summary>
    /// Gets the <see cref="PropertyAttribute"/> that marks the specified member, if any.
    /// </summary>
    internal static PropertyAttribute GetAttribute(MemberInfo member)
    {
        return PropertyCache.GetMemberAttribute<PropertyAttribute>(member);
    }

    /// <summary>
    /// Gets a <see cref="PropertyCache.PropertyAccessor"/> that represents a member of the current serialization type with the specified
    /// XML name.
    /// </summary>
    internal PropertyCache.PropertyAccessor FindProperty(QualifiedName name)
    {
        PropertyCache.PropertyAccessor accessor;
        // Returns null when no member has the key; lookup compares only the local name, so any
        // prefix is ignored.
        propertiesByKey.TryGetValue(name, out accessor);
        return accessor;
    }

    private static T GetMemberAttribute<T>(MemberInfo member) where T : Attribute
    {
        // A null member yields null instead of throwing, so callers may pass optional members.
        if (member == null)
        {
            return null;
        }

        return member.GetCustomAttribute<T>(false);
    }

    private static bool IsCollectionProperty(PropertyInfo property)
    {
        if (property.PropertyType != typeof(string))
        {
            var type = property.PropertyType.GetTypeInfo();
            // Strings are enumerable but are treated as scalar values; ComplexValue types are also
            // excluded even if they implement IEnumerable.
            return typeof(IEnumerable).GetTypeInfo().IsAssignableFrom(type) && !typeof(ComplexValue).GetTypeInfo().IsAssignableFrom(type);
        }

        return false;
    }

    private void AddProperties(Type type)
    {
        if (type == null || type == typeof(object))
        {
            return;
        }

        // Recursing into the base type before adding declared members puts base members ahead of
        // derived ones; ordering by Order only sorts within one level of the hierarchy.
        this.AddProperties(type.GetTypeInfo().BaseType);
        var members = this.GetDeclaredProperties(type.GetTypeInfo()).OrderBy(m => m.Order);
        this.properties.AddRange(members);
    }

    private IEnumerable<PropertyCache.PropertyAccessor> GetDeclaredProperties(TypeInfo type)
    {
        // Read-only properties are kept only when they are collections, because those are filled
        // by calling an add method on the parent rather than by assignment.
        return from pi in type.DeclaredProperties where pi.CanRead && !pi.GetMethod.IsStatic && (pi.CanWrite || PropertyCache.IsCollectionProperty(pi)) select pi into pi let attribute = PropertyCache.GetAttribute(pi) where attribute != null select new PropertyCache.PropertyAccessor(pi, attribute);
    }

    private PropertyCache(Type type)
    {
        this.AddProperties(type);
        // Walks the list backwards so that when two members share a key, the one found first in
        // base-to-derived order overwrites the later ones and wins the lookup.
        for (var i = this.properties.Count - 1; i >= 0; i--)
        {
            var accessor = this.properties[i];
            this.propertiesByKey[accessor.Key] = accessor;
        }
    }

    /// <summary>
    /// Provides access to information about a serialization member.
    /// </summary>
    [DebuggerDisplay("{Property.Name,nq}")]
    internal sealed class PropertyAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyCache.PropertyAccessor"/> class for the specified
        /// property.
        /// </summary>
        /// <param name="property">The property that should be wrapped by the new instance.</param>
        /// <param name="attribute">An attribute that supplies additional information about the member.</param>
        public PropertyAccessor(PropertyInfo property, PropertyAttribute attribute) : this(property)
        {
            this.key = new QualifiedName(null, attribute.guy);
            this.order = attribute.guz;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyCache.PropertyAccessor"/> class for the specified
        /// property.
        /// </summary>
        /// <param name="property">The property that should be wrapped by the new instance.</param>
        private PropertyAccessor(PropertyInfo property)
        {
            this.getter = PropertyCache.PropertyAccessor.CreateGetter(property);
            this.isCollection = PropertyCache.IsCollectionProperty(property);
            this.property = property;
            this.setter = PropertyCache.PropertyAccessor.CreateSetter(property, this.IsCollection, out var type);
            this.elementType = type;
        }

        /// <summary>
        /// Gets the XML key of the wrapped member.
        /// </summary>
        internal QualifiedName Key => key;

        /// <summary>
        /// Gets a function that can be applied to the parent object of the wrapped serialization member
        /// to retrieve the value of the member.
        /// </summary>
        internal Func<object, object> Getter => getter;

        /// <summary>
        /// Gets a <see langword="bool"/> indicating whether the property is an inlined sequence property.
        /// </summary>
        internal bool IsCollection => isCollection;

        /// <summary>
        /// Gets the property this instance wraps.
        /// </summary>
        internal PropertyInfo Property => property;

        /// <summary>
        /// Gets an action for setting the value of the property.
        /// </summary>
        internal Action<object, object> Setter => setter;

        /// <summary>
        /// Gets the element type member for inlined collection properties.
        /// </summary>
        internal Type ElementType => elementType;

        /// <summary>
        /// Gets the order serialization is to be performed in. Lower numbers are serialized first.
        /// </summary>
        internal int Order => order;

        private readonly QualifiedName key;
        private readonly Func<object, object> getter;
        private readonly bool isCollection;
        private readonly PropertyInfo property;
        private readonly Action<object, object> setter;
        private readonly Type elementType;
        private readonly int order;

        private static Expression CreateAddCall(PropertyInfo property, Expression prm0, Expression prm1, out Type type)
        {
            // Takes the first IEnumerable<T> argument found; a type implementing several
            // IEnumerable<> interfaces gets whichever the reflection order yields first.
            var methodArgumentType = PropertyCache.PropertyAccessor.GetEnumerableElementType(property.PropertyType);

            if (methodArgumentType == null)
            {
                throw new InvalidOperationException();
            }

            MethodInfo method = null;
            // Picks the first declared-type method whose name starts with the resource prefix and
            // takes exactly one parameter of the element type; other overloads are skipped.
            foreach (var mi in property.DeclaringType.GetRuntimeMethods())
            {
                if (!mi.Name.StartsWith(ResourceStrings.fzy(50320), StringComparison.Ordinal))
                {
                    continue;
                }

                var parameters = mi.GetParameters();
                if (parameters.Length != 1)
                {
                    continue;
                }

                if (parameters[0].ParameterType != methodArgumentType)
                {
                    continue;
                }

                method = mi;
                break;
            }

            // Throws with the property name so a collection with no matching add method fails when
            // its accessor is built, not later during a read.
            if (method == null)
            {
                throw new InvalidOperationException(property.Name);
            }

            type = methodArgumentType;
            // Both the parent and the value are cast at call time, so a value of the wrong type
            // raises an InvalidCastException from the compiled delegate.
            return Expression.Call(Expression.Convert(prm0, property.DeclaringType), method, Expression.Convert(prm1, type));
        }

        private static Expression CreateAssign(
            PropertyInfo property, ParameterExpression prm0, ParameterExpression prm1, out Type type
        )
        {
            type = property.PropertyType;
            // The incoming object is converted to the property type; assigning null to a
            // value-type property will throw at run time.
            return Expression.Assign(
                Expression.Property(Expression.Convert(prm0, property.DeclaringType), property),
                Expression.Convert(prm1, property.PropertyType));
        }

        private static Func<object, object> CreateGetter(PropertyInfo property)
        {
            var prm0 = Expression.Parameter(typeof(object));
            // Compiled once per property so repeated reads avoid reflection; value types are boxed
            // by the convert to object.
            return Expression
                .Lambda<Func<object, object>>(Expression
                    .Convert(Expression
                        .Property(Expression.Convert(prm0, property.DeclaringType), property), typeof(object)),
                    prm0)
                .Compile();
        }

        private static Action<object, object> CreateSetter(PropertyInfo property, bool isCollection, out Type type)
        {
            var prm0 = Expression.Parameter(typeof(object));
            var prm1 = Expression.Parameter(typeof(object));
            var body = isCollection ? PropertyCache.PropertyAccessor.CreateAddCall(property, prm0, prm1, out type) :
                PropertyCache.PropertyAccessor.CreateAssign(property, prm0, prm1, out type);
            return Expression.Lambda<Action<object, object>>(body, prm0, prm1).Compile();
        }

        private static Type GetEnumerableElementType(Type argument)
        {
            // The argument type itself is included so a property declared directly as
            // IEnumerable<T> still resolves.
            foreach (var iti in argument.GetTypeInfo().ImplementedInterfaces.Concat(new[] { argument })
                .Where(type => {
                    var ti = type.GetTypeInfo();
                    return ti.IsGenericType && ti.GetGenericTypeDefinition() == typeof(IEnumerable<>);
                }).Select(type => type.GetTypeInfo().GenericTypeArguments[0]))
            {
                return iti;
            }

            return null;
        }
    }
}
