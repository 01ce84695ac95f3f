namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.Runtime;
    using ZcTc;
    
    public class ToolReactorManager
    {
        /// <summary>
        /// Lazy singleton without locking; two threads calling Instance at once can each build an
        /// instance.
        /// </summary>
        static ToolReactorManager mThis;
		private unsafe ToolReactorManager()
		{
			// The native reactor registers with the tool-catalog engine, which calls back the fire
			// methods below when a tool is picked, dragged or dropped.
			ZcTcToolReactorImpl* pReactorImpl = (ZcTcToolReactorImpl*)Module1.@new((ulong)sizeof(ZcTcToolReactorImpl));
			m_reactor = pReactorImpl->Initialize(this);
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
        /// Called by the native reactor; pToolInfo is a boxed ToolItemInfo of the tool.
        /// </summary>
        internal void firePickEvent(ValueType pToolInfo, uint dwKeyState, TPOperationFlag tpOperationFlag, int nIndex)
        {
            if (m_Pick != null)
            {
                m_Pick(pToolInfo, dwKeyState, tpOperationFlag, nIndex);
            }
        }

        internal void fireDragEvent(ValueType pToolInfo, uint dwKeyState, TPOperationFlag tpOperationFlag)
        {
            if (m_Drag != null)
            {
                m_Drag(pToolInfo, dwKeyState, tpOperationFlag);
            }
        }

        internal void fireDropPointEvent(Geometry.Point3d point)
        {
            if (m_DropPoint != null)
            {
                m_DropPoint(point);
            }
        }

		/// <summary>
		/// Has the engine run the tool as a pick on its palette; an ID that names no tool fails.
		/// </summary>
		public unsafe void invokeToolPick( Guid itemId, uint dwKeyState )
		{
			Interop.CheckBoolean(m_reactor->invokeToolPick(itemId, dwKeyState));
		}

		/// <summary>
		/// Has the engine drag the tool into the drawing and drop it at the point.
		/// </summary>
		public unsafe void invokeToolDrag( Guid itemId, uint dwKeyState, Geometry.Point3d point )
		{
			Interop.CheckBoolean(m_reactor->invokeToolDrag(itemId, dwKeyState, point));
		}

		/// <summary>
		/// Has the engine run the entry nIndex of the tool's context menu.
		/// </summary>
		public unsafe void invokeToolContextMenu( Guid itemId, int nIndex )
		{
			Interop.CheckBoolean(m_reactor->invokeToolContextMenu(itemId, nIndex));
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
