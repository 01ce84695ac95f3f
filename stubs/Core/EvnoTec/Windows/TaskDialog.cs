// Stand-in for the task dialog of the outside EvnoTec.Windows library, on the host's command line:
// the dialog's definition is read from the component's definition file, its {Key} placeholders are
// filled in, the dialog is printed and the typed line chooses the button.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace EvnoTec.Windows
{
    public class TaskDialog
    {
        /// <summary>
        /// What Show returns when the dialog is closed without a button (Esc, ^C or end of input).
        /// </summary>
        public const int IDCANCEL = 2;

        private readonly string m_title;
        private readonly string m_mainInstruction;
        private readonly string m_content;
        private readonly List<KeyValuePair<int, string>> m_buttons = new List<KeyValuePair<int, string>>();
        private readonly int m_defaultButton;

        private TaskDialog(XElement definition, Dictionary<string, string> parameters)
        {
            m_title = Fill((string)definition.Attribute("Title"), parameters);
            m_mainInstruction = Fill((string)definition.Attribute("MainInstruction"), parameters);
            m_content = Fill((string)definition.Attribute("Content"), parameters);
            foreach (XElement button in definition.Elements("Button"))
            {
                m_buttons.Add(new KeyValuePair<int, string>((int)button.Attribute("Id"), Fill((string)button.Attribute("Text"), parameters)));
            }
            m_defaultButton = (int?)definition.Attribute("DefaultButton") ?? (m_buttons.Count > 0 ? m_buttons[0].Key : IDCANCEL);
        }

        /// <summary>
        /// The dialog with the given id from the definition file the uri names, its placeholders
        /// filled from the parameters; null when the file or the dialog is not found.
        /// A component uri "/Assembly;component/Path" names the file Assembly/Path beside this
        /// library.
        /// </summary>
        public static TaskDialog CreateFromFile(Uri source, string id, Dictionary<string, string> parameters)
        {
            string path = DefinitionFile(source);
            if (path == null || !File.Exists(path))
            {
                return null;
            }
            XElement definition = XDocument.Load(path).Root.Elements("TaskDialog").FirstOrDefault(d => (string)d.Attribute("Id") == id);
            return definition == null ? null : new TaskDialog(definition, parameters);
        }

        private static string DefinitionFile(Uri source)
        {
            string text = source.IsAbsoluteUri ? (source.IsFile ? source.LocalPath : source.AbsolutePath) : source.OriginalString;
            const string component = ";component/";
            int index = text.IndexOf(component, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                return text;
            }
            string assembly = text.Substring(0, index).TrimStart('/');
            string file = text.Substring(index + component.Length);
            string directory = Path.GetDirectoryName(new Uri(typeof(TaskDialog).Assembly.CodeBase).LocalPath);
            return Path.Combine(directory, assembly, file.Replace('/', Path.DirectorySeparatorChar));
        }

        private static string Fill(string text, Dictionary<string, string> parameters)
        {
            if (text == null || parameters == null)
            {
                return text;
            }
            StringBuilder filled = new StringBuilder(text);
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                filled.Replace("{" + parameter.Key + "}", parameter.Value);
            }
            return filled.ToString();
        }

        /// <summary>
        /// Shows the dialog modal to the owner window and returns the id of the button chosen: a
        /// typed line names it by id or by its text; an empty line takes the default button.
        /// </summary>
        public int Show(IntPtr owner)
        {
            int chosen = IDCANCEL;
            HostApplication.RunModal(() => chosen = Choose());
            return chosen;
        }

        private int Choose()
        {
            StringBuilder text = new StringBuilder();
            text.Append("\n[" + m_title + "]");
            if (!string.IsNullOrEmpty(m_mainInstruction))
            {
                text.Append("\n" + m_mainInstruction);
            }
            if (!string.IsNullOrEmpty(m_content))
            {
                text.Append("\n" + m_content);
            }
            foreach (KeyValuePair<int, string> button in m_buttons)
            {
                text.Append("\n  " + button.Key + ": " + button.Value);
            }
            HostCommandLine.Write(text.ToString());
            while (true)
            {
                HostCommandLine.Write("\nChoose a button <" + m_defaultButton + ">: ");
                string line = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
                if (line == null || line.Trim() == "^C")
                {
                    return IDCANCEL;
                }
                line = line.Trim();
                if (line.Length == 0)
                {
                    return m_defaultButton;
                }
                foreach (KeyValuePair<int, string> button in m_buttons)
                {
                    if (line == button.Key.ToString() || string.Equals(line, button.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        return button.Key;
                    }
                }
                HostCommandLine.Write("Invalid choice.");
            }
        }
    }
}
