// Stand-in for Calcium's Dependency service locator (outside code that cannot be had here).
// Only the members the back end calls, plus the registration its caller uses to hand services in.
using System;
using System.Collections.Generic;

namespace Calcium
{
    /// <summary>
    /// Holds service instances by type and key (the caller registers without one); Resolve answers
    /// null for a type and key nothing registered.
    /// </summary>
    public static class Dependency
    {
        private static readonly Dictionary<Tuple<Type, string>, object> Instances = new Dictionary<Tuple<Type, string>, object>();

        public static void Register<T>( T instance )
        {
            lock ( Instances )
            {
                Instances[ Tuple.Create( typeof( T ), (string)null ) ] = instance;
            }
        }

        public static T Resolve<T>()
        {
            return Resolve<T>( null );
        }

        public static T Resolve<T>( string key )
        {
            T instance;
            TryResolve( key, out instance );
            return instance;
        }

        public static bool TryResolve<T>( out T instance )
        {
            return TryResolve( null, out instance );
        }

        private static bool TryResolve<T>( string key, out T instance )
        {
            object value;
            lock ( Instances )
            {
                if ( Instances.TryGetValue( Tuple.Create( typeof( T ), key ), out value ) )
                {
                    instance = (T)value;
                    return true;
                }
            }
            instance = default( T );
            return false;
        }
    }
}
