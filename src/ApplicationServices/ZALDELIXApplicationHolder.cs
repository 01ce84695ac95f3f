/*
 * Collects one assembly's command methods into command classes, and can later re-register or
 * dispose them. Initialize must run first, because it creates the list that ReregCmd and Dispose
 * walk. Static commands from all types share one CommandClass. Each type with instance commands
 * gets its own PerDocumentCommandClass.
 */
using System;
using System.Collections.Generic; 
using System.Reflection; 
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime; 
namespace EvnoTec.ZaldeLix.ApplicationServices
{
  
 internal class ZALDELIXApplicationHolder : IDisposable
 {
  
  private List<CommandClass> mCmdClasses;
  
  public ZALDELIXApplicationHolder()
  {
  }
  
  private void DisposeCommandClasses()
  {
   foreach(IDisposable commandClass in mCmdClasses)
   {
    if(commandClass != null)
    {
     commandClass.Dispose();
    }
   }
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public bool Initialize(Assembly assembly)
  {
   CommandClass staticCommands = null;
   mCmdClasses = new List<CommandClass>();
   // When the assembly names its command classes by attribute, only those types are scanned;
   // otherwise every exported type is. A null attribute leaves a null slot, which the loop skips.
   object[] classAttributes = assembly.GetCustomAttributes(typeof(CommandClassAttribute), false);
   Type[] types;
   if(classAttributes.Length != 0)
   {
    types = new Type[classAttributes.Length];
    for(int i = 0; i < classAttributes.Length; i++)
    {
     CommandClassAttribute attribute = (CommandClassAttribute)classAttributes[i];
     types[i] = attribute != null ? attribute.Type : null;
    }
   }
   else
   {
    types = assembly.GetExportedTypes();
   }
   foreach(Type type in types)
   {
    if(type == null)
    {
     continue;
    }
    PerDocumentCommandClass instanceCommands = null;
    foreach(MethodInfo method in type.GetMethods())
    {
     // Each attribute on a method adds its own command, so a method with two attributes is
     // registered twice.
     object[] commandAttributes = method.GetCustomAttributes(typeof(ICommandLineCallable), false);
     if(commandAttributes.Length < 1)
     {
      continue;
     }
     CommandClass target;
     if(method.IsStatic)
     {
      if(staticCommands == null)
      {
       staticCommands = new CommandClass();
      }
      target = staticCommands;
     }
     else
     {
      if(instanceCommands == null)
      {
       instanceCommands = new PerDocumentCommandClass();
      }
      target = instanceCommands;
     }
     foreach(object commandAttribute in commandAttributes)
     {
      target.AddCommand((ICommandLineCallable)commandAttribute, method);
     }
    }
    if(instanceCommands != null)
    {
     mCmdClasses.Add(instanceCommands);
    }
   }
   // The shared static class is added after all per-type classes, so it always comes last in the
   // list.
   if(staticCommands != null)
   {
    mCmdClasses.Add(staticCommands);
   }
   // False when no method carried a command attribute.
   return mCmdClasses.Count > 0;
  }
  
  public void ReregCmd()
  {
   foreach(CommandClass commandClass in mCmdClasses)
   {
    commandClass.ReDefunEx();
   }
  }
  
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
   if(disposing)
   {
    DisposeCommandClasses();
   }
  }
  
  public void Dispose()
  {
   Dispose(true);
   GC.SuppressFinalize(this);
  }
 }
}
