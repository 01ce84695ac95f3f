/*
 * Wraps a native IPECharState pointer in a disposable managed object and holds static option
 * tables for multiline text properties. The wrapper reads its typed pointer from the base class's
 * UnmanagedObject handle. DeleteUnmanagedObject overrides the base's release step and passes that
 * pointer to IPEStateUtils.Delete. Clone wraps the pointer that IPEStateUtils.Copy returns.
 * IPEConstants fills every array once in its static constructor.
 */
using System;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;

#pragma warning disable 1591

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// 原始字符属性结构体
    /// </summary>
    [Wrapper("IPECharState")]
    public sealed class IPECharStateWrapper : DisposableWrapper, ICloneable
    {
        /// <summary>
        /// Casts the base handle to IPECharState* without any check, so the handle must have been
        /// created for this struct type.
        /// </summary>
        internal unsafe IPECharState* GetUnmanagedObject() 
        { 
           return (IPECharState*) this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// The pointer and autoDelete go straight to the base. Clone passes true because the copy
        /// it makes belongs to the new wrapper.
        /// </summary>
        protected internal IPECharStateWrapper(IntPtr unmanagedObjPtr, bool autoDelete)
            : base (unmanagedObjPtr, autoDelete)
        {
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            IPEStateUtils.Delete(GetUnmanagedObject());
        }

        public unsafe object Clone()
        {
            // The new wrapper gets the pointer returned by IPEStateUtils.Copy, not this wrapper's
            // pointer, and autoDelete is true.
            return new IPECharStateWrapper(IPEStateUtils.Copy(GetUnmanagedObject()), true);
        }
    }

    /// <summary>
    /// 表示多行文字对象动态特性常量
    /// </summary>
    public class IPEConstants
    {
        /// <summary>
        /// 获取栏数的选项集
        /// </summary>
        public static int[] IPEColumnCounts;

        /// <summary>
        /// 获取附着选项集
        /// </summary>
        public static int[] IPEAcctachmentInfo;

        /// <summary>
        /// 获取段落对齐方式选项集
        /// </summary>
        public static int[] IPEParaAlignmentInfo;

        /// <summary>
        /// 获取栏类型选项集
        /// </summary>
        public static int[] IPEColumnTypeInfo;

        /// <summary>
        /// 获取栏自动调整高度选项集
        /// </summary>
        public static int[] IPEColumnAutoHeightInfo;

        /// <summary>
        /// 获取行距的倍数选项集
        /// </summary>
        public static double[] IPELineSpacingMultiples;

        /// <summary>
        /// 获取字符集
        /// </summary>
        public static int[] IPECharsetInfo;

        /// <summary>
        /// 获取特殊字符序列
        /// </summary>
        public static int[] IPESymbolInfo;

        /// <summary>
        /// Runs once before the first access to any static field, so every table is filled before
        /// it is read. IPEColumnCounts covers 2 to 6 columns and IPELineSpacingMultiples runs from
        /// 1.0 to 2.5 in steps of 0.5. The other arrays hold integer codes.
        /// </summary>
        static IPEConstants()
        {
            IPEColumnCounts = new int[5]{ 2, 3, 4, 5, 6 };
            IPEAcctachmentInfo = new int[9]{ 5882, 5883, 5884, 5885, 5886, 5887, 5888, 5889, 5890 };
            IPEParaAlignmentInfo = new int[5]{ 2581, 2582, 2583, 2584, 2585 };
            IPEColumnTypeInfo = new int[3]{ 2523, 2524, 2525 };
            IPEColumnAutoHeightInfo = new int[2] { 2527, 2528 };
            IPELineSpacingMultiples = new double[4] { 1.0, 1.5, 2.0, 2.5 };
            IPECharsetInfo = new int[14] { 5912, 5913, 5914, 5915, 5916, 5917, 5918, 5919, 5920, 5921, 5922, 5923, 5924, 5926 };
            IPESymbolInfo = new int[26]{ 5891, 5892, 5893, 0, 5894, 5895, 5896, 5897, 5898, 5899, 5900, 
                                                  5901, 5911, 5902, 5903, 5904, 5905, 5906, 5907, 5908, 5793,
                                                  - 1, 0, 5909, 0, 5910 };
        }


        public IPEConstants()
        {
        }
    }
}
