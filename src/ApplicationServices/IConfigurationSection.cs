/*
 * Contract for a disposable tree of named subsections that each hold named properties. Subsections
 * are created, opened, tested and deleted by name, and properties are read and written as untyped
 * objects. IsReadOnly is a get-only flag.
 */
using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public interface IConfigurationSection : IDisposable
    {
        IConfigurationSection CreateSubsection(string name);
        /// <summary>
        /// This bool and IsReadOnly are marshaled as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Contains(string name);
        void Delete(string name);
        void Close();
        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsSubsection(string name);
        void DeleteSubsection(string name);
        IConfigurationSection OpenSubsection(string name);
        /// <summary>
        /// Values are untyped objects, so callers cast the result and supply defaultValue in the
        /// type they expect back.
        /// </summary>
        object ReadProperty(string name, object defaultValue);
        void WriteProperty(string name, object value);

        bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }
    }
}
