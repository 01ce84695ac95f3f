/*
 * Parameterless void action that passes no data to or from the handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void TabbedDialogAction();
}
