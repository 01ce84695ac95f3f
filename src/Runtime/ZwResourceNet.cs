/*
 * Loads a managed assembly from a file and reads its embedded resource strings in the language set
 * on the resource centre.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.IO;

namespace EvnoTec.ZaldeLix.Runtime
{
    class ZwResourceNet : ZwRibbonResource
    {
        protected string mResAssemblyName;

        protected string mResNamespace;

        protected CultureInfo mCultureInfo;

        protected Assembly mResAssembly;

        protected System.Resources.ResourceManager mResMgr;

        public ZwResourceNet(string sFileName, string sNamespace)
            : base(sFileName)
        {
            mResAssemblyName = string.Empty;
            mResNamespace = string.Empty;

            mCultureInfo = null;
            mResAssembly = null;
            mResMgr = null;
            // The base constructor has already set ResourceFullFile from sFileName. If the load
            // fails, mResMgr stays null, so later lookups report a missing string.
            loadResource(ResourceFullFile, sNamespace);
        }

        public bool loadResource(string resAssemblyFile, string resNamespace)
        {
            if (string.IsNullOrEmpty(resAssemblyFile)) return false;

            try
            {
                // Requires the centre's language to be set first; an unknown name falls back to
                // en-US and loading continues.
                mCultureInfo = new CultureInfo(ZwResourceCenter.Instance.LanguageName);
            }
            catch (ArgumentException e)
            {
                mCultureInfo = new CultureInfo("en-US");
            }
            catch (Exception e)
            {}

            try
            {
                mResAssembly = Assembly.LoadFile(resAssemblyFile);
            }
            catch (Exception e) { return false; }

            // The resource base name is the file name without its last extension, followed by
            // ".Properties." and the namespace. For example, Ribbon.Res.dll with namespace
            // Resources gives Ribbon.Res.Properties.Resources.
            string sResAssemblyResource = Path.GetFileName(resAssemblyFile);
            sResAssemblyResource = sResAssemblyResource.Remove(sResAssemblyResource.LastIndexOf('.'));
            sResAssemblyResource = sResAssemblyResource + ".Properties." + resNamespace;
            try
            {
                mResMgr = new System.Resources.ResourceManager(sResAssemblyResource, mResAssembly);
            }
            catch (Exception e) { return false; }
            return true;
        }

        public override string getResourceString(string sID)
        {
            if ((null != mResMgr) && (!string.IsNullOrEmpty(sID)))
            {
				// ResourceManager.GetString returns null when the id is not in the assembly's
				// resources.
				return mResMgr.GetString(sID, mCultureInfo);
			}
			else
			{
                // A fixed placeholder, not an empty string, signals that no manager is loaded or
                // that the id was empty.
                return "string missing";
			}
        }
    } 
}
