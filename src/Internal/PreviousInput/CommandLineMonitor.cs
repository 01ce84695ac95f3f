/*
 * Declares event-argument types and two placeholder classes for command-line input; none of them
 * has behavior, and only InputStringEventArgs carries data, as a read-only string. The three
 * EventArgs subclasses derive from System.EventArgs, so they fit standard .NET event handler
 * signatures. CommandLineMonitorServices has an empty static constructor, which the runtime runs
 * once before the type is first used.
 */
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using System;

namespace EvnoTec.ZaldeLix.Internal.PreviousInput {
    //==============================================================
    //==============================================================
    public class CommandLineMonitor
    {
    }
    //==============================================================
    //==============================================================
    //==============================================================
    public class CommandLineMonitorServices
    {
        static CommandLineMonitorServices() {
        }
    }

    public class GetInputEventArgs : System.EventArgs
    {
    }
    //==============================================================
    //==============================================================
    //==============================================================
    public sealed class InputStringEventArgs : System.EventArgs
    {
        /// <summary>
        /// Backing field for Value; it starts null, and because Value has no setter and the class
        /// is sealed, only code inside this class can change it.
        /// </summary>
        string m_value = null;
        public string Value
        {
            get { return m_value; }
        }
    }

    //==============================================================
    //==============================================================
    //==============================================================
    public class SelectOperationEventArgs : System.EventArgs
    {
    }
    //==============================================================
    //==============================================================
    //==============================================================
}
