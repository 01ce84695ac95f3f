using System;
using System.Windows.Input;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// A ribbon button's command: runs the host command of its name in the active document; a
    /// string parameter is typed after the name.
    /// </summary>
    public sealed class Command : ICommand
    {
        private readonly string mName;

        public Command(string name)
        {
            mName = name;
        }

        public string Name
        {
            get { return mName; }
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument != null;
        }

        public void Execute(object parameter)
        {
            string text = parameter as string;
            RibbonUpdataEngine.Instance().ExecuteCommand(string.IsNullOrEmpty(text) ? mName : mName + " " + text, true);
        }
    }
}
