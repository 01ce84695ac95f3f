namespace EvnoTec.ZaldeLix.Runtime
{
    using System;

    /// <summary>
    /// Condition that holds when the named file exists.
    /// </summary>
    public sealed class FileExistsConditionAttribute : Attribute, ICondition
    {
        private string m_fileName;
        public FileExistsConditionAttribute(string fileName) {
            m_fileName = fileName;
        }

        public bool Evaluate() {
            return System.IO.File.Exists(m_fileName);
        }
    }
}
