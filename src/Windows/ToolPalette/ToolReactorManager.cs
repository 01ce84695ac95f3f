namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ZcTc;
    
    public class ToolReactorManager
    {
        /// <summary>
        /// Lazy singleton without locking; two threads calling Instance at once can each build an
        /// instance.
        /// </summary>
        static ToolReactorManager mThis;
		private ToolReactorManager()
		{
		}

		public static ToolReactorManager Instance()
		{
			if( mThis == null )
			{
				mThis = new ToolReactorManager();
			}
			return mThis;
		}

        private unsafe ZcTcToolReactorImpl* m_reactor;

        /// <summary>
        /// The fire methods have empty bodies, so subscribers to Pick, Drag and DropPoint are never
        /// invoked from here.
        /// </summary>
        internal void firePickEvent(ValueType pToolInfo, uint dwKeyState, TPOperationFlag tpOperationFlag, int nIndex)
        {
        }

        internal void fireDragEvent(ValueType pToolInfo, uint dwKeyState, TPOperationFlag tpOperationFlag)
        {
        }

        internal void fireDropPointEvent(Geometry.Point3d point)
        {
        }

		public void invokeToolPick( Guid itemId, uint dwKeyState )
		{
		}

		public void invokeToolDrag( Guid itemId, uint dwKeyState, Geometry.Point3d point )
		{
		}

		public void invokeToolContextMenu( Guid itemId, int nIndex )
		{
		}

		private PickHandler m_Pick;
		/// <summary>
		/// Provides the Pick event.
		/// </summary>
		public event PickHandler Pick
		{
			add
			{
				// Handlers are combined without synchronization, so concurrent subscribe calls can
				// lose a handler.
				m_Pick = (PickHandler)Delegate.Combine(m_Pick, value);
			}
			remove
			{
				m_Pick = (PickHandler)Delegate.Remove(m_Pick, value);
			}
		}

		private DragHandler m_Drag;
		/// <summary>
		/// Provides the Drag event.
		/// </summary>
		public event DragHandler Drag
		{
			add
			{
				m_Drag = (DragHandler)Delegate.Combine(m_Drag, value);
			}
			remove
			{
				m_Drag = (DragHandler)Delegate.Remove(m_Drag, value);
			}
		}

		private DropPointHandler m_DropPoint;
		/// <summary>
		/// Provides the DropPoint event.
		/// </summary>
		public event DropPointHandler DropPoint
		{
			add
			{
				m_DropPoint = (DropPointHandler)Delegate.Combine(m_DropPoint, value);
			}
			remove
			{
				m_DropPoint = (DropPointHandler)Delegate.Remove(m_DropPoint, value);
			}
		}
    }
}
