/*
 * Holds a resource's role, MIME type and path, set by the three-argument constructor or left null
 * by the parameterless one. Each setter accepts only the value already stored and throws
 * otherwise, so the strings cannot change after construction.
 */
namespace EvnoTec.ZaldeLix.Publishing
{
 public sealed class EPlotResource
 {

  // Fields
  string m_Smime;
  string m_Spath;
  string m_Srole;

  // Constructors
  public EPlotResource(string role, string mime, string path)
  {
    this.m_Smime = mime;
    this.m_Spath = path;
    this.m_Srole = role;
  }

  public EPlotResource()
  {
    this.m_Srole = null;
    this.m_Smime = null;
    this.m_Spath = null;
  }

  // Properties
  public string Mime
  {
    get
    {
      return this.m_Smime;
    }
    
    set
    {
      if(value != m_Smime) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public string Path
  {
    get
    {
      return this.m_Spath;
    }
    
    set
    {
      if(value != m_Spath) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public string Role
  {
    get
    {
      return this.m_Srole;
    }
    
    set
    {
      if(value != m_Srole) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }
 }

}
