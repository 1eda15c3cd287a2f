// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.Collections.Generic;

namespace Nancy.TinyIoc
{
    /// <summary>
    /// Holds one registered instance per type.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        public void Register<RegisterType>(RegisterType instance)
            where RegisterType : class
        {
            lock (instances)
            {
                instances[typeof(RegisterType)] = instance;
            }
        }

        public RegisterType Resolve<RegisterType>()
            where RegisterType : class
        {
            return (RegisterType)Resolve(typeof(RegisterType));
        }

        /// <summary>
        /// The instance registered for the type; throws when none is.
        /// </summary>
        public object Resolve(Type resolveType)
        {
            lock (instances)
            {
                return instances[resolveType];
            }
        }
    }
}
