/*
 * Declares the lookup contract for one resource library, and for a creator that builds libraries
 * from files and returns the current one.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
	interface IResource
	{
		//! 资源文件名字
		string ResourceFile
		{
			get;
		}

		/// <summary>
		/// 获取资源文件全名
		/// </summary>
		string ResourceFullFile
		{
			get;
		}
		string getResourceString(string sID);
    }

	interface IResourceCreator
	{
		IResource CreateResourceLibrary(string sFileName,bool isManagedRes,string sNamespace);

		//! 使用现有的资源库
        IResource ResourceLibrary { get; }

		string getResourceString(string sID);
    }
}
