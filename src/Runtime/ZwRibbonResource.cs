/*
 * Base for resource libraries: it keeps the full path given at construction and its bare file
 * name, and leaves string lookup to each subclass.
 */
using System.IO;

namespace EvnoTec.ZaldeLix.Runtime
{
    abstract class ZwRibbonResource : IResource
    {
        protected string mResourceFile = string.Empty;

        protected string mResourceFullFile = string.Empty;

        //构造函数
        public ZwRibbonResource(string resFile)
        {
            // A null or empty path leaves both names as empty strings rather than null.
            if (!string.IsNullOrEmpty(resFile))
            {
                mResourceFullFile = resFile;
                mResourceFile = Path.GetFileName(resFile);
            }
        }

        public virtual string ResourceFile
        {
            get { return mResourceFile; }
        }

        /// <summary>
        /// 获取资源文件全名
        /// </summary>
        public virtual string ResourceFullFile
        {
            get { return mResourceFullFile; }
        }

        //获取资源
        public abstract string getResourceString(string sID);
    } 
}
