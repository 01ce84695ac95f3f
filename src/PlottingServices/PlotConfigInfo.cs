/*
 * Wraps one native plot-configuration entry and reads its device name, full path and device type
 * through native calls. An instance either points into native memory owned elsewhere or owns its
 * own block, and Clone always produces one that owns its block. The device type is translated
 * between the native enum and the managed DeviceType in both directions.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotConfigInfo")]
    public sealed partial class PlotConfigInfo : EvnoTec.ZaldeLix.Runtime.RXObject
    {
        internal unsafe ZcPlPlotConfigInfo* GetImpObj()
        { return (ZcPlPlotConfigInfo*)UnmanagedObject.ToPointer(); }
        /// <summary>
        /// Adopts an existing native entry; the autoDelete flag decides whether this wrapper frees
        /// it.
        /// </summary>
        internal PlotConfigInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
        /// <summary>
        /// A new configuration entry with no device, in a 16-byte native block (the entry size of
        /// the collection) that this wrapper owns.
        /// </summary>
        public unsafe PlotConfigInfo()
            : base(new IntPtr(NativeMethods.ZcPlPlotConfigInfo_ZcPlPlotConfigInfo((ZcPlPlotConfigInfo*)NativeMethods.zcHeapAlloc(0L, 16uL))), true)
        { }

        /// <summary>
        /// Builds a default entry in a new owned block, then copy-constructs this entry's native
        /// data into it, so the clone's block is separate from this one.
        /// </summary>
        public override unsafe object Clone()
        { 
            PlotConfigInfo mgObj = new PlotConfigInfo();
	        NativeMethods.ZcPlPlotConfigInfo_ZcPlPlotConfigInfo(mgObj.GetImpObj(), GetImpObj());
	        return mgObj; 
        }

		public unsafe string DeviceName 
        {
            get
            { 
                char* tabID = NativeMethods.ZcPlPlotConfigInfo_DeviceName(GetImpObj());
                // The native characters are copied into a managed string, so the result stays
                // valid after the native entry changes or is freed.
                return new string(tabID);
            }
        }
		public unsafe string FullPath 
        {
            get
            { 
                char* tabID = NativeMethods.ZcPlPlotConfigInfo_FullPath(GetImpObj());
                return new string(tabID);
            }
        }
		public unsafe DeviceType DeviceType 
        {
            get
            {
                DeviceType tabIDi;
                // Native values other than the three named kinds, including kUninitialized, map to
                // Uninitialized.
                global::DeviceType tabID = NativeMethods.ZcPlPlotConfigInfo_DeviceType(GetImpObj());
                switch (tabID)
                {
                    case global::DeviceType.kSystemPrinter:
                        tabIDi = DeviceType.SystemPrinter;
                        break;
                    case global::DeviceType.kPC3File:
                        tabIDi = DeviceType.PC3File;
                        break;
                    case global::DeviceType.kOneOffConfig:
                        tabIDi = DeviceType.OneOffConfig;
                        break;
                    default:
                        tabIDi = DeviceType.Uninitialized;
                        break;
                }
                return tabIDi;
            }
            set
            {
                // A value outside the four named members matches no case and leaves the native
                // entry unchanged.
                switch (value)
                {
                    case DeviceType.SystemPrinter:
                        global::DeviceType tabID_0 = global::DeviceType.kSystemPrinter;
                        NativeMethods.ZcPlPlotConfigInfo_DeviceType(GetImpObj(), tabID_0);
                        break;
                    case DeviceType.PC3File:
                        global::DeviceType tabID_1 = global::DeviceType.kPC3File;
                        NativeMethods.ZcPlPlotConfigInfo_DeviceType(GetImpObj(), tabID_1);
                        break;
                    case DeviceType.OneOffConfig:
                        global::DeviceType tabID_2 = global::DeviceType.kOneOffConfig;
                        NativeMethods.ZcPlPlotConfigInfo_DeviceType(GetImpObj(), tabID_2);
                        break;
                    case DeviceType.Uninitialized:
                        global::DeviceType tabID = global::DeviceType.kUninitialized;
                        NativeMethods.ZcPlPlotConfigInfo_DeviceType(GetImpObj(), tabID);
                        break;
                }
            }
        }

    }//PlotConfigInfo
}
