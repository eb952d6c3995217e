/*
 * Registers either a single Type or a whole Assembly.
 */
using System;
using System.Reflection;

namespace GarteTo.Core
{
    public interface ITypeRegister
    {
        void Register(Type type);
        void Register(System.Reflection.Assembly assembly);
    }
}
