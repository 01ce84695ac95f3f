/*
 * Base class for drawables that the host shows as transient graphics and that can take the user's
 * input. The constructor allocates a native transient bridge, builds it with a reference to this
 * object, and attaches it as the unmanaged object. A static property reads or changes which
 * drawable captures input. Four events are raised through protected virtual On methods, which
 * subclasses may override. Internal Base methods pass drawing calls on to the subclass's Sub
 * hooks.
 */
using System.Runtime.InteropServices;
using System;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
namespace EvnoTec.ZaldeLix.EditorInput
{
    [WrapperAttribute("ZcGiDrawable")]
    public abstract class Transient : Drawable
    {
        internal unsafe ZcGiDrawable *GetImpObj()
        {
            IntPtr h = UnmanagedObject;
            return (ZcGiDrawable *) h.ToPointer();
        }
        /// <summary>
        /// The native drawable is the layer's transient bridge, through which the host draws the
        /// transient and hands it input.
        /// </summary>
        protected unsafe Transient()
        {
            // Memory sized for the bridge type is allocated and then built in place. The bridge is
            // handed this object so that it can reach the managed transient later.
            ZcMgTransient* memory = (ZcMgTransient*)Module1.@new((ulong)sizeof(ZcMgTransient));
            Attach(new IntPtr(Module1.ZcMgTransient_Construct(memory, this)), true);
        }
        /// <summary>
        /// The transient that gets the user's input before the prompts do; null when none has it.
        /// Setting another drawable, or null, releases the capture.
        /// </summary>
        public static unsafe Drawable CapturedDrawable
        {
            get {
                ZcMgTransient* captured = (ZcMgTransient*)Module1.zcedGetCapturedDrawable();
                // The captured native object is treated as a bridge, and its owner gives back the
                // managed drawable. A null pointer means nothing is captured.
                return captured == null ? null : captured->owner();
            }
            set {
                // Null releases the capture by passing a null pointer. Any other drawable passes
                // its own unmanaged object, even one that is not a Transient.
                Module1.zcedSetCapturedDrawable(value == null ? null : (ZcGiDrawable*)value.UnmanagedObject.ToPointer());
            }
        }
        public event EventHandler Captured
        {
            // Synchronized makes each add and remove lock on the instance, so concurrent
            // subscriptions cannot lose a handler while the delegate is being combined or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mCaptured = (EventHandler)System.Delegate.Combine(mCaptured, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mCaptured = (EventHandler)System.Delegate.Remove(mCaptured, value);
            }
        }
        public event EventHandler CaptureReleased
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mCaptureReleased = (EventHandler)System.Delegate.Combine(mCaptureReleased, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mCaptureReleased = (EventHandler)System.Delegate.Remove(mCaptureReleased, value);
            }
        }
        public event PointInputEventHandler PointInput
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mPointInput = (PointInputEventHandler)System.Delegate.Combine(mPointInput, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mPointInput = (PointInputEventHandler)System.Delegate.Remove(mPointInput, value);
            }
        }
        public event DeviceInputEventHandler DeviceInput
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mDeviceInput = (DeviceInputEventHandler)System.Delegate.Combine(mDeviceInput, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mDeviceInput = (DeviceInputEventHandler)System.Delegate.Remove(mDeviceInput, value);
            }
        }
        /// <summary>
        /// These Base methods give internal callers a way to reach the protected Sub drawing hooks
        /// of the concrete subclass.
        /// </summary>
        internal int BaseSetAttributes(DrawableTraits traits)
        {
            return SubSetAttributes(traits);
        }
        [return:MarshalAs(UnmanagedType.U1)]
        internal bool BaseWorldDraw(WorldDraw wd)
        {
            return SubWorldDraw(wd);
        }
        internal void BaseViewportDraw(ViewportDraw vd)
        {
            SubViewportDraw(vd);
        }
        protected virtual internal void OnDeviceInput(DeviceInputEventArgs e)
        {
            // Handlers run on the calling thread with this transient as sender. With no handlers
            // the call does nothing.
            if (null != mDeviceInput)
                mDeviceInput(this, e);
        }
        protected virtual internal void OnPointInput(PointInputEventArgs e)
        {
            if (null != mPointInput)
                mPointInput(this, e);
        }
        protected virtual internal void OnCaptureReleased(EventArgs e)
        {
            if (null != mCaptureReleased)
                mCaptureReleased(this, e);
        }
        protected virtual internal void OnCaptured(EventArgs e)
        {
            if (null != mCaptured)
                mCaptured(this, e);
        }
        /// <summary>
        /// Viewport logical flags are not supported for transients, so every call throws
        /// NotSupportedException.
        /// </summary>
        protected internal override int SubViewportDrawLogicalFlags(ViewportDraw vd)
        {
            {
                NotSupportedException ex = new NotSupportedException();
                throw ex;
            }
        }
        /// <summary>
        /// Backing delegates for the four events. They are null until a first handler is added.
        /// </summary>
        private DeviceInputEventHandler mDeviceInput = null;
        private PointInputEventHandler mPointInput = null;
        private EventHandler mCaptureReleased = null;
        private EventHandler mCaptured = null;
    }
}
