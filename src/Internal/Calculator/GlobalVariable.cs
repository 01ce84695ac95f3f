//*****************************************************
//This is the Global Variables Table interface.  This table provides
//the storage area for all global calculator variables during an
//editing session.
//*****************************************************

namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    /// <summary>
    /// The attribute ties this managed type to the unmanaged ZcCalGlobalVar class; the constructor
    /// takes a raw pointer to that class, so callers must be in unsafe context.
    /// </summary>
    [EvnoTec.ZaldeLix.Runtime.Wrapper ("ZcCalGlobalVar")]

    public class GlobalVariable : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        /// <summary>
        /// The global variables table owns its variables, so nothing is deleted here.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }

        //////////////////////////////////////////////////////////////////////
        // Changed the signature because we need the ability to pass
        // the unmanaged pointer from Calculator into GlobalVariable. 
        unsafe public GlobalVariable (ZcCalGlobalVar * umgd)
            : base(new System.IntPtr(umgd), false)
        {
        }
    }
}
