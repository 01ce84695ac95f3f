namespace EvnoTec.ZaldeLix.Runtime
{
    using System;

    /// <summary>
    /// Keeps only a file name; it has no Evaluate member.
    /// </summary>
    public sealed class FileExistsConditionAttribute : Attribute, ICondition
    {
        private string m_fileName;
        public FileExistsConditionAttribute(string fileName) {
            m_fileName = fileName;
        }
    }
}
