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
   // ProcessAssembly skips the layer itself, so the layer's own extension application (data
   // extraction) starts here, before the first drawing opens; Terminate ends it with the others.
   IExtensionApplication application = CreateExtensionApplication(typeof(ExtensionLoader).Assembly);
   if(application != null)
   {
    mExtensionApplications.Add(application);
    application.Initialize();
   }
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
  
  /// <summary>
  /// An exception of the plug-in's start goes to the unhandled exception filter, since the
  /// AssemblyLoad event does not carry it to the loader's caller.
  /// </summary>
  public static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs e)
  {
   try
   {
    ProcessAssembly(e.LoadedAssembly);
   }
   catch(System.Exception exception)
   {
    UnhandledExceptionFilter.CerOrShowExceptionDialog(exception is TargetInvocationException && exception.InnerException != null ? exception.InnerException : exception);
   }
  }
  
  public static void ReregCmd()
  {
   foreach(ZALDELIXApplicationHolder holder in mExtensionLoader.Values)
   {
    holder.ReregCmd();
   }
  }
  
  /// <summary>
  /// Terminates the plug-ins' applications, disposes every holder, then empties the map so
  /// ReregCmd afterwards does nothing.
  /// </summary>
  public static void Terminate()
  {
   foreach(IExtensionApplication application in mExtensionApplications)
   {
    application.Terminate();
   }
   mExtensionApplications.Clear();
   foreach(PerDocumentUserClassHandler handler in mPerDocumentHandlers)
   {
    handler.Dispose();
   }
   mPerDocumentHandlers.Clear();
   foreach(IDisposable holder in mExtensionLoader.Values)
   {
    if(holder != null)
    {
     holder.Dispose();
    }
   }
   mExtensionLoader.Clear();
  }
  
  /// <summary>
  /// Plug-ins that implement IExtensionApplication, in load order, and the per-document class
  /// handlers; Terminate ends both.
  /// </summary>
  static private List<IExtensionApplication> mExtensionApplications = new List<IExtensionApplication>();
  static private List<PerDocumentUserClassHandler> mPerDocumentHandlers = new List<PerDocumentUserClassHandler>();

  /// <summary>
  /// Registers the commands of an assembly that references this layer, starts its
  /// IExtensionApplication and its per-document classes. Dynamic assemblies, this layer itself and
  /// an assembly already processed are skipped.
  /// </summary>
  private static void ProcessAssembly(Assembly assembly)
  {
   Assembly layer = typeof(ExtensionLoader).Assembly;
   if(assembly.IsDynamic || assembly == layer || mExtensionLoader.ContainsKey(assembly) || !HasReferenceTo(assembly, layer))
   {
    return;
   }
   ZALDELIXApplicationHolder holder = new ZALDELIXApplicationHolder();
   holder.Initialize(assembly);
   mExtensionLoader.Add(assembly, holder);
   foreach(PerDocumentClassAttribute attribute in assembly.GetCustomAttributes(typeof(PerDocumentClassAttribute), false))
   {
    PerDocumentUserClassHandler handler = new PerDocumentUserClassHandler(attribute.Type);
    // Kept before its objects are created, so Terminate detaches it even when a constructor throws.
    mPerDocumentHandlers.Add(handler);
    foreach(Document document in EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager)
    {
     handler.AddDocument(document);
    }
   }
   IExtensionApplication application = CreateExtensionApplication(assembly);
   if(application != null)
   {
    mExtensionApplications.Add(application);
    application.Initialize();
   }
  }

  /// <summary>
  /// The type named by ExtensionApplicationAttribute, else the first exported type that implements
  /// IExtensionApplication; null when there is none.
  /// </summary>
  private static IExtensionApplication CreateExtensionApplication(Assembly assembly)
  {
   object[] attributes = assembly.GetCustomAttributes(typeof(ExtensionApplicationAttribute), false);
   if(attributes.Length != 0)
   {
    return (IExtensionApplication)Activator.CreateInstance(((ExtensionApplicationAttribute)attributes[0]).Type);
   }
   foreach(Type type in assembly.GetExportedTypes())
   {
    if(!type.IsAbstract && typeof(IExtensionApplication).IsAssignableFrom(type))
    {
     return (IExtensionApplication)Activator.CreateInstance(type);
    }
   }
   return null;
  }
  
  public static void OnBeforeLoad(AssemblyName aname)
  {
  }
 }
}
