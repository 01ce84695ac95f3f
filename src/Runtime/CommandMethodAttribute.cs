/*
 * Describes how a method is registered as a command: a global name, an optional group and
 * localized name id, and flags, plus a context menu type and a help file and topic. Every shorter
 * constructor passes its arguments on to the four-argument one, which fills what was left out with
 * null. AllowMultiple lets one method carry several of these attributes.
 */
using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// Marks a method as a command. A static method is one command for the session; an instance
    /// method runs on one instance of its class per document. The local name defaults to the global
    /// name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute, ICommandLineCallable
    {
        private string m_groupName;
        private string m_globalName;
        private string m_localizedNameId;
        private CommandFlags m_flags;
        private Type m_contextMenuExtensionType;
        private string m_helpFileName;
        private string m_helpTopic;

        /// <summary>
        /// A global name alone gives the Modal flag, a null group and a null localized name id.
        /// </summary>
        public CommandMethodAttribute(string globalName)
            : this(null, globalName, null, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
            : this(null, globalName, null, flags)
        {
        }

        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
            : this(groupName, globalName, null, flags)
        {
        }

        /// <summary>
        /// Stores its arguments unchecked, so a null or empty global name is kept as given.
        /// </summary>
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            m_groupName = groupName;
            m_globalName = globalName;
            m_localizedNameId = localizedNameId;
            m_flags = flags;
        }

        /// <summary>
        /// Only this and the two help properties have setters, so only they can be given as named
        /// arguments in the attribute. They stay null otherwise.
        /// </summary>
        public Type ContextMenuExtensionType
        {
            get { return m_contextMenuExtensionType; }
            set { m_contextMenuExtensionType = value; }
        }

        public CommandFlags Flags
        {
            get { return m_flags; }
        }

        public string GlobalName
        {
            get { return m_globalName; }
        }

        public string GroupName
        {
            get { return m_groupName; }
        }

        public string HelpFileName
        {
            get { return m_helpFileName; }
            set { m_helpFileName = value; }
        }

        public string HelpTopic
        {
            get { return m_helpTopic; }
            set { m_helpTopic = value; }
        }

        public string LocalizedNameId
        {
            get { return m_localizedNameId; }
        }
    }
}
