using System;
using System.Collections.Generic; 
using System.Reflection; 
using System.Runtime.CompilerServices; 
using System.Runtime.InteropServices; 
using EvnoTec.ZaldeLix.Runtime; 
using EvnoTec.ZaldeLix.Windows; 
namespace EvnoTec.ZaldeLix.ApplicationServices
{
  
 internal sealed partial class ExtensionLoader
 {
  private ExtensionLoader()
  {
  }  
  /// <summary>
  /// Maps each processed assembly to its command holder; static, so it is shared by the whole
  /// process.
  /// </summary>
  static private Dictionary<Assembly, ZALDELIXApplicationHolder> mExtensionLoader = new Dictionary<Assembly, ZALDELIXApplicationHolder>();
  
  [return: MarshalAs(UnmanagedType.U1)]
  public static bool HasReferenceTo(Assembly assembly, Assembly referencedAssembly)
  {
   string referencedName = referencedAssembly.GetName().Name;
   foreach(AssemblyName reference in assembly.GetReferencedAssemblies())
   {
    // Compares by simple name, ignoring case, version and public key.
    if(string.Compare(reference.Name, referencedName, true) == 0)
    {
     return true;
    }
   }
   return false;
  }
  
  public static void Initialize()
  {
   // Every later assembly load in the domain triggers ProcessAssembly; earlier loads do not.
   AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(OnAssemblyLoad);
  }
  
  public static Assembly Load(string fileName)
  {
   return EvnoTec.ZaldeLix.Runtime.ExtensionLoader.Load(fileName);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public static bool IsLoaded(string fileName)
  {
   return EvnoTec.ZaldeLix.Runtime.ExtensionLoader.IsLoaded(fileName);
  }
  
  public static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs e)
  {
   ProcessAssembly(e.LoadedAssembly);
  }
  
  public static void ReregCmd()
  {
   foreach(ZALDELIXApplicationHolder holder in mExtensionLoader.Values)
   {
    holder.ReregCmd();
   }
  }
  
  /// <summary>
  /// Disposes every holder, then empties the map so ReregCmd afterwards does nothing.
  /// </summary>
  public static void Terminate()
  {
   foreach(IDisposable holder in mExtensionLoader.Values)
   {
    if(holder != null)
    {
     holder.Dispose();
    }
   }
   mExtensionLoader.Clear();
  }
  
  public static void OnBeforeLoad(AssemblyName aname)
  {
  }
 }
}
