using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    /// <summary>
    /// Carries one global variable change; all fields are public and writable, so handlers see
    /// whatever the raiser last set.
    /// </summary>
    public class GlobalVariableEventArgs : EventArgs
    {
        //global variable name
        public string VariableName;

        //value of global variable
        public ValueType VariableValue;

        //was new global variable or not
        public bool IsNewVariable;

        /// <summary>
        /// IsNewVariable is marshalled as a one-byte boolean to match unmanaged callers.
        /// </summary>
        public GlobalVariableEventArgs(string VariableName, ValueType VariableValue,
            [MarshalAs(UnmanagedType.U1)] bool IsNewVariable)
        {
            this.VariableName = VariableName;
            this.VariableValue = VariableValue;
            this.IsNewVariable = IsNewVariable;
        }
    }
}
