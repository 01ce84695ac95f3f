/*
 * Declares a class whose only member is a public parameterless constructor.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
using System.Windows.Controls;

namespace EvnoTec.ZaldeLix.Internal
{
  public class ZcWorkItemUtils
  {
    public ZcWorkItemUtils()
	{
	}
  }
}
