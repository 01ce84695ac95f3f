using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
	/// <summary>
	/// The document windows of the CAD's frame: one for each open drawing, and the windows
	/// plug-ins add. Each native window has one wrapper, made when it is first met and kept
	/// until the window is destroyed. The host raises the collection's events as its windows are
	/// activated, moved, resized, floated and docked.
	/// </summary>
	public sealed class MultiDocWindowCollection : IEnumerable
	{
		private readonly Dictionary<IntPtr, DocumentWindow> m_windows = new Dictionary<IntPtr, DocumentWindow>();

		private DocumentWindowActivatedEventHandler m_pActivatedEvent;
		private DocumentWindowDockedEventHandler m_pDockedEvent;
		private DocumentWindowFloatedEventHandler m_pFloatedEvent;
		private DocumentWindowToBeDockedEventHandler m_pToBeDockedEvent;
		private DocWindowMovedEventHandler m_pMovedEvent;
		private DocWindowSizeChangedEventHandler m_pSizeChangedEvent;

		internal MultiDocWindowCollection()
		{
			Module1.SetDocWindowCollection(this);
		}

		public event DocumentWindowActivatedEventHandler DocumentWindowActivated
		{
			add { m_pActivatedEvent = (DocumentWindowActivatedEventHandler)Delegate.Combine(m_pActivatedEvent, value); }
			remove { m_pActivatedEvent = (DocumentWindowActivatedEventHandler)Delegate.Remove(m_pActivatedEvent, value); }
		}

		public event DocumentWindowDockedEventHandler DocumentWindowDocked
		{
			add { m_pDockedEvent = (DocumentWindowDockedEventHandler)Delegate.Combine(m_pDockedEvent, value); }
			remove { m_pDockedEvent = (DocumentWindowDockedEventHandler)Delegate.Remove(m_pDockedEvent, value); }
		}

		public event DocumentWindowFloatedEventHandler DocumentWindowFloated
		{
			add { m_pFloatedEvent = (DocumentWindowFloatedEventHandler)Delegate.Combine(m_pFloatedEvent, value); }
			remove { m_pFloatedEvent = (DocumentWindowFloatedEventHandler)Delegate.Remove(m_pFloatedEvent, value); }
		}

		public event DocumentWindowToBeDockedEventHandler DocumentWindowToBeDocked
		{
			add { m_pToBeDockedEvent = (DocumentWindowToBeDockedEventHandler)Delegate.Combine(m_pToBeDockedEvent, value); }
			remove { m_pToBeDockedEvent = (DocumentWindowToBeDockedEventHandler)Delegate.Remove(m_pToBeDockedEvent, value); }
		}

		public event DocWindowMovedEventHandler DocumentWindowMoved
		{
			add { m_pMovedEvent = (DocWindowMovedEventHandler)Delegate.Combine(m_pMovedEvent, value); }
			remove { m_pMovedEvent = (DocWindowMovedEventHandler)Delegate.Remove(m_pMovedEvent, value); }
		}

		public event DocWindowSizeChangedEventHandler DocumentWindowSizeChanged
		{
			add { m_pSizeChangedEvent = (DocWindowSizeChangedEventHandler)Delegate.Combine(m_pSizeChangedEvent, value); }
			remove { m_pSizeChangedEvent = (DocWindowSizeChangedEventHandler)Delegate.Remove(m_pSizeChangedEvent, value); }
		}

		/// <summary>
		/// The number of document windows of the frame.
		/// </summary>
		public unsafe int Count
		{
			get
			{
				return Module1.GetDocWindowCount();
			}
		}

		/// <summary>
		/// The window the user works in, or null when no window is open.
		/// </summary>
		public unsafe DocumentWindow MdiActiveDocumentWindow
		{
			get
			{
				return CreateDocumentWindow(Module1.GetActiveDocWindow());
			}
		}

		/// <summary>
		/// Walks the windows as they are when the walk starts, so windows closed during it do not
		/// disturb it.
		/// </summary>
		public unsafe IEnumerator GetEnumerator()
		{
			List<DocumentWindow> windows = new List<DocumentWindow>();
			using (DocumentWindowIterator iterator = new DocumentWindowIterator(Module1.NewDocWindowIterator()))
			{
				while (iterator.MoveNext())
				{
					windows.Add((DocumentWindow)iterator.Current);
				}
			}
			return new DocumentWindowCollectionIterator(windows);
		}

		/// <summary>
		/// The window whose handle this is; null when no document window has it.
		/// </summary>
		public DocumentWindow FindDocumentWindowByHandle(IntPtr hWnd)
		{
			foreach (DocumentWindow window in this)
			{
				if (window.Handle == hWnd)
				{
					return window;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a plug-in's WPF document window to the frame and activates it. The window hears
		/// OnCreate, OnLoad and OnActivate, and OnDestroy when it is closed.
		/// </summary>
		public unsafe void AddDocumentWindow(WPFDocumentWindow docWindow)
		{
			if (docWindow == null)
			{
				throw new ArgumentNullException("docWindow");
			}
			if (docWindow.UnmanagedObject != IntPtr.Zero)
			{
				throw new InvalidOperationException();
			}
			ZcApDocWindow* window = Module1.NewWPFDocWindow(docWindow);
			docWindow.Attach(new IntPtr(window), false);
			docWindow.ConnectDocWindowReactor(window);
			AddDocumentWindow(window, docWindow);
			Module1.ActivateDocWindow(window);
		}

		internal unsafe void AddDocumentWindow(ZcApDocWindow* window, DocumentWindow docWindow)
		{
			m_windows[new IntPtr(window)] = docWindow;
		}

		/// <summary>
		/// The host destroyed the window: its wrapper is dropped and let go of.
		/// </summary>
		internal unsafe void RemoveDocumentWindow(ZcApDocWindow* window)
		{
			DocumentWindow docWindow;
			if (m_windows.TryGetValue(new IntPtr(window), out docWindow))
			{
				m_windows.Remove(new IntPtr(window));
				docWindow.Dispose();
			}
		}

		/// <summary>
		/// The wrapper of a native window: the one made before, else a DrawingDocumentWindow for a
		/// drawing's window or a DocumentWindow for another. Null for a null window.
		/// </summary>
		internal static unsafe DocumentWindow CreateDocumentWindow(ZcApDocWindow* window)
		{
			if (window == null)
			{
				return null;
			}
			DocumentWindow docWindow;
			if (Application.DocumentWindowCollection.m_windows.TryGetValue(new IntPtr(window), out docWindow))
			{
				return docWindow;
			}
			if (Module1.IsDwgDocWindow(window))
			{
				return DrawingDocumentWindow.Create((ZcApDwgDocWindow*)window);
			}
			return DocumentWindow.Create(window);
		}

		internal unsafe void FireDocumentWindowActivated(ZcApDocWindow* window, IntPtr mdiFrame)
		{
			if (m_pActivatedEvent == null)
				return;
			DocumentWindowActivatedEventArgs e = new DocumentWindowActivatedEventArgs(CreateDocumentWindow(window));
			e.MDIFrameHwnd = mdiFrame;
			m_pActivatedEvent(this, e);
		}

		internal unsafe void FireDocumentWindowDocked(ZcApDocWindow* window)
		{
			if (m_pDockedEvent != null)
				m_pDockedEvent(this, new DocumentWindowDockedEventArgs(CreateDocumentWindow(window)));
		}

		internal unsafe void FireDocumentWindowFloated(ZcApDocWindow* window)
		{
			if (m_pFloatedEvent != null)
				m_pFloatedEvent(this, new DocumentWindowFloatedEventArgs(CreateDocumentWindow(window)));
		}

		internal unsafe void FireDocumentWindowToBeDocked(ZcApDocWindow* window)
		{
			if (m_pToBeDockedEvent != null)
				m_pToBeDockedEvent(this, new DocumentWindowToBeDockedEventArgs(CreateDocumentWindow(window)));
		}

		internal unsafe void FireDocumentWindowMoved(ZcApDocWindow* window)
		{
			if (m_pMovedEvent != null)
				m_pMovedEvent(this, new DocumentWindowMovedEventArgs(CreateDocumentWindow(window)));
		}

		internal unsafe void FireDocumentWindowSizeChanged(ZcApDocWindow* window)
		{
			if (m_pSizeChangedEvent != null)
				m_pSizeChangedEvent(this, new DocumentWindowSizeChangedEventArgs(CreateDocumentWindow(window)));
		}
	}
}
