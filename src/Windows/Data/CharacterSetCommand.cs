/*
 * Declares CharacterSetCommand as an IPECommandBase subclass adding no members.
 */
using System.Windows.Controls;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public class CharacterSetCommand : IPECommandBase
    {
    }
}
