/*
 * Defines a serializable exception with message, inner-exception and serialization constructors,
 * plus constant text describing a nested exception raised after a C++ module failed to load.
 */
using System;
using System.Runtime.Serialization;

namespace g
{
    [Serializable]
    class ModuleLoadException : Exception
    {
        public ModuleLoadException(String message, Exception innerException) : base(message, innerException) { }

        public ModuleLoadException(String message) : base(message) { }

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public const String Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
    }
}
