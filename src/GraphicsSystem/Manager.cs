using System;
using System.Runtime;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.GraphicsSystem;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    /// <summary>
    /// The Manager class handles control and organization of all graphical content in the ZaldeLix system
    /// </summary>
    [Wrapper ( "ZcGsManager" )]
    public unsafe partial class Manager : DisposableWrapper
    {
        /// <summary>
        /// The Delegate definition for the ViewWasCreatedEventHandler delegate
        /// </summary>
        internal ViewWasCreatedEventHandler mViewWasNewEvent;


        /// <summary>
        /// The Delegate definition for the ViewToBeDestroyedEventHandler delegate
        /// </summary>
        internal ViewToBeDestroyedEventHandler mViewToDestroyEvent;

        /// <summary>
        /// The Delegate definition for the ViewToBeUpdatedEventHandler delegate
        /// </summary>
        internal ViewToBeUpdatedEventHandler m_viewToBeUpdatedEvent;

        /// <summary>
        /// The Delegate definition for the ViewWasUpdatedEventHandler delegate
        /// </summary>
        internal ViewWasUpdatedEventHandler m_viewWasUpdateEvent;

        /// <summary>
        /// The Delegate definition for the GsToBeUnloadedEventHandler delegate
        /// </summary>
        internal GsToBeUnloadedEventHandler mGsToUnloadEvent;

        /// <summary>
        /// The Delegate definition for the ConfigWasModifiedEventHandler delegate
        /// </summary>
        internal ConfigWasModifiedEventHandler mConfWasModiEvent;

        /// <summary>
        /// Created on first subscription by reactorAddRef and reused after that; it stays null
        /// until an event gets a handler.
        /// </summary>
        internal CGsReactorImpl* mpGsRctrImp;

        #region Public Events
        /// <summary>
        /// lets you know that some external entity has changed the graphics system configuration
        /// </summary>
        public event ConfigWasModifiedEventHandler ConfigWasModified
        {
            add
            {
                // The check must come before the handler is added. Only the step from no handlers
                // to one registers flag 8, so later subscribers do not add more references.
                if ( mConfWasModiEvent == null )
                {
                    reactorAddRef ( 8 );
                }

                mConfWasModiEvent += value;
            }

            remove
            {
                // The handler is removed first, so the null check sees whether this was the last
                // one. Only then is flag 8 released, pairing with the add above.
                mConfWasModiEvent -= value;

                if ( mConfWasModiEvent == null )
                {
                    reactorRelease ( 8 );
                }
            }
        }

        /// <summary>
        /// lets you know that the graphics system is about to be unloaded
        /// </summary>
        public event GsToBeUnloadedEventHandler GsToBeUnloaded
        {
            add
            {
                if ( mGsToUnloadEvent == null )
                {
                    // Flag 4 belongs only to GsToBeUnloaded. The add and remove accessors must
                    // pass the same value.
                    reactorAddRef ( 4 );
                }

                mGsToUnloadEvent += value;
            }

            remove
            {
                mGsToUnloadEvent -= value;

                if ( mGsToUnloadEvent == null )
                {
                    reactorRelease ( 4 );
                }
            }
        }

        /// <summary>
        /// lets you know that some <see cref="ZcGsView"/> objects are about to be destroyed
        /// </summary>
        public event ViewToBeDestroyedEventHandler ViewToBeDestroyed
        {
            add
            {
                if ( mViewToDestroyEvent == null )
                {
                    // Flag 2 belongs only to ViewToBeDestroyed. The add and remove accessors must
                    // pass the same value.
                    reactorAddRef ( 2 );
                }

                mViewToDestroyEvent += value;
            }

            remove
            {
                mViewToDestroyEvent -= value;

                if ( mViewToDestroyEvent == null )
                {
                    reactorRelease ( 2 );
                }
            }
        }

        public event ViewToBeUpdatedEventHandler ViewToBeUpdated
        {
            add
            {
                if ( m_viewToBeUpdatedEvent == null )
                {
                    // Flag 0x10 belongs only to ViewToBeUpdated. Each event uses its own bit: 1,
                    // 2, 4, 8, 0x10, 0x20. A new event needs an unused bit.
                    reactorAddRef ( 0x10 );
                }
                m_viewToBeUpdatedEvent += value;
            }


            remove
            {
                m_viewToBeUpdatedEvent -= value;
                if ( m_viewToBeUpdatedEvent == null )
                {
                    reactorRelease ( 0x10 );
                }
            }

        }

        public event ViewWasCreatedEventHandler ViewWasCreated
        {
            add
            {
                if ( mViewWasNewEvent == null )
                {
                    // Flag 1 belongs only to ViewWasCreated. The add and remove accessors must
                    // pass the same value.
                    reactorAddRef ( 1 );
                }

                mViewWasNewEvent += value;
            }

            remove
            {
                mViewWasNewEvent -= value;

                if ( mViewWasNewEvent == null )
                {
                    reactorRelease ( 1 );
                }
            }
        }


        public event ViewWasUpdatedEventHandler ViewWasUpdated
        {
            add
            {
                if ( m_viewWasUpdateEvent == null )
                {
                    // Flag 0x20 belongs only to ViewWasUpdated. The add and remove accessors must
                    // pass the same value.
                    reactorAddRef ( 0x20 );
                }
                m_viewWasUpdateEvent += value;
            }

            remove
            {
                m_viewWasUpdateEvent -= value;
                if ( m_viewWasUpdateEvent == null )
                {
                    reactorRelease ( 0x20 );
                }

            }
        }
        #endregion

        internal unsafe ZcGsManager* GetImpObj ( )
        {
            return ( ZcGsManager* ) this.UnmanagedObject.ToPointer ( );
        }

        /// <summary>
        /// Constructor called by wrapper class
        /// </summary>
        protected internal Manager ( IntPtr unmanagedPointer )
            : base ( unmanagedPointer, false )
        {

        }

        /// <summary>
        /// Fires the ConfigWasModified event
        /// </summary>
        /// <param name="e">EventArgs to be passed to event handler</param>
        internal void FireConfigWasModified ( EventArgs e )
        {
            // With no subscribers, firing does nothing instead of throwing NullReferenceException.
            // The same holds for every Fire method below.
            if ( mConfWasModiEvent != null )
            {
                mConfWasModiEvent ( this, e );
            }
        }

        /// <summary>
        /// Fires the GsToBeUnloaded event
        /// </summary>
        /// <param name="e">EventArgs to be passed to event handler</param>
        internal void FireGsToBeUnloaded ( EventArgs e )
        {
            if ( mGsToUnloadEvent != null )
            {
                mGsToUnloadEvent ( this, e );
            }
        }

        /// <summary>
        /// Fires the ViewToBeDestroyed event
        /// </summary>
        /// <param name="e">ViewEventArgs to be passed to event handler</param>
        internal void FireViewToBeDestroyed ( ViewEventArgs e )
        {
            if ( mViewToDestroyEvent != null )
            {
                mViewToDestroyEvent ( this, e );
            }
        }

        /// <summary>
        /// Fires the ViewToBeUpdated event
        /// </summary>
        /// <param name="e">ViewUpdateEventArgs to be passed to event handler</param>
        internal void FireViewToBeUpdated ( ViewUpdateEventArgs e )
        {
            if ( m_viewToBeUpdatedEvent != null )
            {
                m_viewToBeUpdatedEvent ( this, e );
            }
        }

        /// <summary>
        /// Fires the ViewWasCreated event
        /// </summary>
        /// <param name="e">ViewEventArgs to be passed to event handler</param>
        internal void FireViewWasCreated ( ViewEventArgs e )
        {
            if ( mViewWasNewEvent != null )
            {
                mViewWasNewEvent ( this, e );
            }
        }

        /// <summary>
        /// Fires the ViewWasUpdated event
        /// </summary>
        /// <param name="e">ViewUpdateEventArgs to be passed to event handler</param>
        internal void FireViewWasUpdated ( ViewUpdateEventArgs e )
        {
            if ( m_viewWasUpdateEvent != null )
            {
                m_viewWasUpdateEvent ( this, e );
            }
        }

        /// <summary>
        /// Lazily builds the shared reactor on first use, then passes this event's flag to it.
        /// Every event shares one reactor per Manager.
        /// </summary>
        internal unsafe void reactorAddRef ( int flag )
        {
            if ( mpGsRctrImp == null )
            {
                // The 32-byte size must stay equal to the size passed to delete below.
                CGsReactorImpl* ptrImp = ( CGsReactorImpl* ) Module1.@new ( 32ul );
                try
                {
                    // If this call throws, the raw block is freed before rethrowing. That way a
                    // failed setup leaves mpGsRctrImp null and leaks nothing.
                    mpGsRctrImp = ( ptrImp != null ) ? Module1.dti ( ptrImp, this ) : null;
                }
                catch
                {
                    Module1.delete ( ptrImp, 32ul );
                    throw;
                }
            }
            Module1.dtl ( mpGsRctrImp, flag );
        }

        /// <summary>
        /// Clears this event's flag on the shared reactor, so that callback is no longer passed on.
        /// The reactor itself stays for later subscriptions.
        /// </summary>
        internal unsafe void reactorRelease ( int flag )
        {
            if ( mpGsRctrImp != null )
            {
                mpGsRctrImp->removeFlag ( flag );
            }
        }

        /// <summary>
        /// This method allocates a graphics system (ObjectARX) kernel using
        ///  the given <see cref="KernelDescriptor"/> to determine which graphics
        /// system to acquire.
        /// </summary>
        /// <param name="desc">KernelDesctiptor used to acquire the graphics system</param>
        /// <returns><see cref="GraphicsKernel"/> for the acquired graphics system</returns>

        public static unsafe GraphicsKernel AcquireGraphicsKernel ( KernelDescriptor desc )
        {
            // A null descriptor returns null instead of throwing.
            if ( null != desc )
            {
                return new GraphicsKernel ( new IntPtr ( Module1.fsj ( ( ZcGsKernelDescriptor* ) desc.UnmanagedObject.ToPointer ( ) ) ) );
            }
            return null;
        }

        /// <summary>
        /// This method releases a graphics system (ObjectARX) kernel.
        /// </summary>
        /// <param name="kernel"><see cref="GraphicsKernel"/> for the graphics system to release</param>
        public static unsafe void ReleaseGraphicsKernel ( GraphicsKernel kernel )
        {
            // A null kernel is ignored.
            if ( null != kernel )
            {
                Module1.fsi ( ( ZcGsGraphicsKernel* ) kernel.UnmanagedObject.ToPointer ( ) );
            }
        }

        /// <summary>
        /// Gets the current ZcGsView of the 3D view associated with the viewport
        /// containing this View.
        /// </summary>
        /// <param name="viewportNumber">Number of the viewport containing this View that this call is specific to.</param>
        /// <returns>The current 3D view associated with the viewport.</returns>
        public EvnoTec.ZaldeLix.GraphicsSystem.View GetCurrent3dZcGsView ( int viewportNumber )
        {
            // Returns null when no native view exists for the viewport.
            ZcGsView* ptr = Module1.zcgsGetCurrent3dZcGsView ( viewportNumber );
            // The flags passed to View.Create here differ from ObtainZcGsView's in the second
            // argument, so keep each call's flags as they are.
            return ( ptr == null ) ? null : EvnoTec.ZaldeLix.GraphicsSystem.View.Create ( new IntPtr ( ptr ), false, true );
        }

        /// <summary>
        /// Gets the current ZcGsView for a given viewport.
        /// </summary>
        /// <param name="viewportNumber">Number of the viewport containing this View that this call is specific to.</param>
        /// <returns>The current ZcGsView for a given viewport.</returns>
        public View GetCurrentZcGsView ( int viewportNumber )
        {
            ZcGsView* ptr = Module1.zcgsGetCurrentZcGsView ( viewportNumber );
            return ( ptr == null ) ? null : View.Create ( new IntPtr ( ptr ), false, true );
        }

        /// <summary>
        /// This method ensures that the ZcGsModel for the given TranientDrawingMode
        /// and sub-drawing mode exists and returns it.
        /// </summary>
        /// <param name="mode">TransientDrawingMode to be returned</param>
        /// <param name="subDrawingMode">Sub-drawing mode for the given TransientDrawingMode</param>
        /// <param name="viewportNumber">Viewport number to be returned</param>
        /// <returns>The ZcGsModel for the given mode</returns>
        public Model GetGsModel ( TransientDrawingMode mode, int subDrawingMode, int viewportNumber )
        {
            ZcGsModel* ptr = Module1.zcgsGetGsModel ( mode, subDrawingMode, viewportNumber );
            // A null native model becomes null rather than an empty wrapper.
            return ( ptr == null ) ? null : Model.Create ( new IntPtr ( ptr ), true );
        }

        /// <summary>
        /// This method ensures that a ZcGsView exists for the given viewport number and returns it.
        /// </summary>
        /// <param name="viewportNumber">Viewport number for the ZcGsView</param>
        /// <param name="createIfNone">Graphic kernel descriptor to use when creating the ZcGsView</param>
        /// <returns>The ZcGsView for the given viewport number</returns>
        public View ObtainZcGsView ( int viewportNumber, KernelDescriptor createIfNone )
        {
            // createIfNone is dereferenced without a check, so it must not be null.
            ZcGsView* ptr = Module1.zcgsObtainZcGsView ( viewportNumber, ( ZcGsKernelDescriptor* ) createIfNone.UnmanagedObject.ToPointer ( ) );
            return ( ptr == null ) ? null : View.Create ( new IntPtr ( ptr ), true, true );
        }

        /// <summary>
        /// This method sets view parameters for curview and unzoomview based on viewport parameters
        /// </summary>
        /// <param name="view">View</param>
        /// <param name="viewportNumber">Viewport Number</param>
        public void SetViewFromViewport ( View view, int viewportNumber )
        {
            ZcGsView* ptrPView = null;
            // A null view is passed on as a null native pointer rather than rejected here.
            if ( view != null )
            {
                ptrPView = ( ZcGsView* ) view.UnmanagedObject.ToPointer ( );
            }
            // The native bool is turned into 1 or 0 for Interop.CheckBoolean, which receives 0
            // when the call fails.
            Interop.CheckBoolean ( ( Module1.zcgsGetViewParameters ( viewportNumber, ptrPView ) ) ? 1 : 0 );
        }

        /// <summary>
        /// This method updates viewports parameters and to conditionally regenerate and/or rescale
        /// </summary>
        /// <param name="viewportNumber">Viewport Number</param>
        /// <param name="view">View</param>
        /// <param name="regenRequired">bool value indicating whether regeneration is required</param>
        /// <param name="rescaleRequired">bool value indicating whether rescaling is required</param>
        /// <param name="syncRequired">bool value indicating whether synchronization is required</param>
        public void SetViewportFromView ( int viewportNumber, View view, [MarshalAs ( UnmanagedType.U1 )] bool regenRequired, [MarshalAs ( UnmanagedType.U1 )] bool rescaleRequired, [MarshalAs ( UnmanagedType.U1 )] bool syncRequired )
        {
            ZcGsView* ptrPView = null;
            if ( view != null )
            {
                ptrPView = ( ZcGsView* ) view.UnmanagedObject.ToPointer ( );
            }
            Interop.CheckBoolean ( ( Module1.zcgsSetViewParameters ( viewportNumber, ptrPView, regenRequired, rescaleRequired, syncRequired ) ) ? 1 : 0 );
        }

        /// <summary>
        /// Same as the full overload with regen, rescale and sync all false.
        /// </summary>
        public void SetViewportFromView ( int viewportNumber, View view )
        {
            this.SetViewportFromView ( viewportNumber, view, false, false, false );
        }

        protected override void DeleteUnmanagedObject ( )
        { }

        /// <summary>
        /// This property is used to determine the device independent size of the display area
        /// </summary>
        public System.Windows.Size DeviceIndependentDisplaySize
        {
            get
            {
                // The display area's device pixels, in units of 1/96 inch on the display.
                int width = 0;
                int height = 0;
                GetImpObj ( )->displaySize ( &width, &height );
                System.Windows.Vector scale = EvnoTec.ZaldeLix.Windows.Window.GetDeviceIndependentScale ( IntPtr.Zero );
                return new System.Windows.Size ( width / scale.X, height / scale.Y );
            }
        }
    }
}
