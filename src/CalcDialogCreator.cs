/*
 * Keeps one process-wide ShowModalFunc in a static field: SetCreatorFunc replaces it,
 * GetCreatorFunc returns it, and it is null until first set.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

public class CalcDialogCreator
{
    private static ShowModalFunc m_showModal;
    public static ShowModalFunc GetCreatorFunc() { return m_showModal; }
    public static void SetCreatorFunc(ShowModalFunc showModal) { m_showModal = showModal; }
}
