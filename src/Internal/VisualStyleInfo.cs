/*
 * Holds one visual style's display name, picture name, command name, object id and dark-theme
 * flag. Equality and hashing follow the object id only, so two entries with different names but
 * the same id count as one style.
 */
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public class VisualStyleInfo
    {
        public VisualStyleInfo(string name, string picName, string cmdName, ObjectId id)
        {
            m_Name = name;
            m_vsId = id;
            m_PicName = picName;
            m_CmdName = cmdName;
            // Copies the static IsNeedUpdate when the object is built, so later changes to that
            // static field do not affect instances that already exist.
            m_isDarkTheme = IsNeedUpdate;
        }

        /// <summary>
        /// The parameterless form starts with empty strings and ObjectId.Null, and sets the
        /// dark-theme flag to true instead of reading IsNeedUpdate.
        /// </summary>
        public VisualStyleInfo()
        {
            m_Name = "";
            m_PicName = "";
            m_vsId = ObjectId.Null;
            m_CmdName = "";
            m_isDarkTheme = true;
        }


        private string m_Name;
        public string Name {set => m_Name = value; get => m_Name; }

        private ObjectId m_vsId;
        public ObjectId vsId { set => m_vsId = value; get => m_vsId; }

        private string m_PicName;
        public string PicName { set => m_PicName = value; get => m_PicName; }

        private string m_CmdName;
        public string CmdName { set => m_CmdName = value; get => m_CmdName; }
        public static bool IsNeedUpdate = false;

        private bool m_isDarkTheme;
        public bool IsDarkTheme { set => m_isDarkTheme = value; get => m_isDarkTheme; }


        /// <summary>
        /// Compares only vsId; GetHashCode hashes the same, so hashed collections treat equal
        /// styles as one key.
        /// </summary>
        public override bool Equals(object obj)
        {
            VisualStyleInfo info = obj as VisualStyleInfo;
            if (info != null)
                return m_vsId == info.m_vsId;
            return false;
        }

        public override int GetHashCode()
        {
            return m_vsId.GetHashCode();
        }

        public override string ToString()
        {
            // Returns the name, so anything that formats the object as text shows the style's
            // display name.
            return m_Name;
        }
    }
}
