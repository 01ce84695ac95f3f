/*
 * Wraps the native settings that configure an in-place text editor before InplaceTextEditor.Invoke
 * opens one: defined height, simple MText mode, tab support, entity type and edit flags. The
 * public constructor creates a native object that this wrapper owns (autoDelete true); the
 * internal one wraps an existing pointer with the ownership the caller chooses. Each property
 * reads or writes its native field through the pointer from GetImpObj.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [Wrapper("ZcEdInplaceTextEditorSettings")]
    public class InplaceTextEditorSettings : DisposableWrapper
    {
        internal InplaceTextEditorSettings(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Settings with the host's defaults.
        /// </summary>
        public unsafe InplaceTextEditorSettings()
            : this((IntPtr)ZcEdInplaceTextEditorSettings.create(), true)
        {
        }

        /// <summary>
        /// Frees the native object, passing the native struct's size along with its pointer to
        /// NativeMethods.delete.
        /// </summary>
        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeMethods.delete(GetImpObj(), (ulong)sizeof(ZcEdInplaceTextEditorSettings));
        }

        /// <summary>
        /// Turns the wrapper's stored handle into a typed native pointer for the property calls.
        /// </summary>
        internal unsafe ZcEdInplaceTextEditorSettings* GetImpObj()
        {
            GC.KeepAlive(this);
            var thisptr = UnmanagedObject;
            return (ZcEdInplaceTextEditorSettings*)thisptr.ToPointer();
        }
        public unsafe double DefinedHeight
        {
            get
            {
                return ZcEdInplaceTextEditorSettings.get_definedHeight((ZcEdInplaceTextEditorSettings*)GetImpObj());
            }

            set
            {
                ZcEdInplaceTextEditorSettings.set_definedHeight((ZcEdInplaceTextEditorSettings*)GetImpObj(), value);
            }
        }

        public unsafe bool SimpleMText
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditorSettings.get_simpleMText((ZcEdInplaceTextEditorSettings*)GetImpObj());
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditorSettings.set_simpleMText((ZcEdInplaceTextEditorSettings*)GetImpObj(), value);
            }
        }

        public unsafe bool TabSupported
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditorSettings.get_tabSupported((ZcEdInplaceTextEditorSettings*)GetImpObj());
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditorSettings.set_tabSupported((ZcEdInplaceTextEditorSettings*)GetImpObj(), value);
            }
        }
        /// <summary>
        /// Numbered 0, 1 and 2 to match the native EntityType, which the Type property casts to and
        /// from directly.
        /// </summary>
        public enum EntityType
        {
            Default = 0,
            TableCell,
            MultiAttribute
        }

        /// <summary>
        /// The bit values combine: SelectAll | CursorAtEnd is 6 and is sent to the native side as
        /// the int 6. Reading casts the native int back, so any bits not named here come through
        /// unchanged.
        /// </summary>
        [Flags]
        public enum EditFlags
        {
            ForceOpaqueBacground = 1,
            SelectAll = 2,
            CursorAtEnd = 4
        }

        public unsafe EntityType Type
        {
            get
            {
                return (EntityType)ZcEdInplaceTextEditorSettings.get_type((ZcEdInplaceTextEditorSettings*)GetImpObj());
            }

            set
            {
                ZcEdInplaceTextEditorSettings.set_type((ZcEdInplaceTextEditorSettings*)GetImpObj(), (ZcEdInplaceTextEditorSettings.EntityType)value);
            }
        }
        public unsafe EditFlags Flags
        {
            get
            {
                return (EditFlags)ZcEdInplaceTextEditorSettings.get_flags((ZcEdInplaceTextEditorSettings*)GetImpObj());
            }

            set
            {
                ZcEdInplaceTextEditorSettings.set_flags((ZcEdInplaceTextEditorSettings*)GetImpObj(), (int)value);
            }
        }
    }
}
