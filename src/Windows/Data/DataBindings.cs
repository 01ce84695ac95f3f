/*
 * Gives UI bindings one object that hands out data item collections, system variables, commands,
 * binding info and an effective property source. Each is created on its first read and then reused
 * by the same instance. The static constructor calls RibbonUpdataEngine.Instance() before the type
 * is first used. DoNothing is one placeholder item shared by all instances.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq.Expressions;
using EvnoTec.Windows;
using EvnoTec.ZaldeLix;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.ApplicationServices.Core;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.PlottingServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Windows.Data.Render.RapidRT;
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public sealed class DataBindings : IDisposable
    {
        private SystemVariables mSystemvariables;
        private DataItemCollections mCollections;
        /// <summary>
        /// Static, so one placeholder serves every instance. It is created by the first DoNothing
        /// read.
        /// </summary>
        static NewDataItem m_DoNothing;
        InvalidatePropertyWorker mInvalidatePropertyWorker;
        DataItemContext mArrayCreationContext = null;
        BindingInfo mBindingInfo;
        Commands mCommands;
        EffectivePropertySource mEffectivePropertySource;

        public DataBindings()
        {
            
        }

        /// <summary>
        /// Runs once, before the first instance is created or a static member is read, so the
        /// ribbon engine's Instance() is called before any binding object exists.
        /// </summary>
        static DataBindings()
        {
            RibbonUpdataEngine.Instance();
        }

        public DataItemCollections Collections
        {
            get
            {
                if (mCollections == null)
                {
                    mCollections = new DataItemCollections();
                }
                return mCollections;
            }
        }

        
        /// <summary>
        /// Typed as the lookup interface but backed by the concrete SystemVariables object, which
        /// every later read returns again.
        /// </summary>
        public ILookup<SystemVariable> SystemVariables
        {
            get
            {
                if (null == mSystemvariables)
                {
                    mSystemvariables = new SystemVariables();
                }
                return mSystemvariables;
            }
        }


        public EffectivePropertySource EffectivePropertySource
        {
            get
            {
                if (mEffectivePropertySource == null)
                {
                    mEffectivePropertySource = new EffectivePropertySource();
                }
                return mEffectivePropertySource;
            }
        }

        public static object DoNothing
        {
            get
            {
                if (null == m_DoNothing)
                {
                    m_DoNothing = new NewDataItem("DoNothing", null);
                }
                return m_DoNothing;
            }
        }

        /// <summary>
        /// A null color returns null rather than throwing.
        /// </summary>
        public string GetLocalColorName(EvnoTec.ZaldeLix.Colors.Color zcadColor)
        {
            if (null == zcadColor)
            {
                return null;
            }

            return zcadColor.ColorNameForDisplay;
        }

        public BindingInfo BindingInfo
        {
            get
            {
                if (mBindingInfo == null)
                {
                    mBindingInfo = new BindingInfo();
                }

                return mBindingInfo;
            }
        }

        
        public ILookup<Command> Commands
        {
            get 
            {
                if (null == mCommands)
                {
                    mCommands = new Commands();
                }
                return mCommands;
            }
        }

        
        /// <summary>
        /// Not cached per instance: each read returns the shared RecentDocumentCollection.Instance.
        /// </summary>
        public RecentDocumentCollection RecentDocuments
        {
            get
            {
                return RecentDocumentCollection.Instance;
            }
        }

        internal InvalidatePropertyWorker InvalidatePropertyWorker
        {
            get
            {
                if (null == mInvalidatePropertyWorker)
                {
                    mInvalidatePropertyWorker = new InvalidatePropertyWorker();
                }
                return mInvalidatePropertyWorker;
            }
        }

        protected void Dispose(bool disposing) { }
        /// <summary>
        /// Dispose(bool) has an empty body, so disposing releases none of the cached objects.
        /// Calling it again does nothing more.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
