using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows.Data;
using EvnoTec.ZaldeLix.Colors;
using System.Windows;
using System.Resources;
using EvnoTec.ZaldeLix.Internal;
using System.Windows.Media;

namespace EvnoTec.ZaldeLix.Windows
{
  [Wrapper("CZdUiPaletteSet")]
  public partial class PaletteSet : Window, ICollection
  {
    /// <summary>
    /// Each event keeps its own delegate list in one of these fields. The Fire methods read them
    /// directly and skip invocation when a field is null.
    /// </summary>
    private PalettePersistEventHandler m_pLoadEvent;

    private PalettePersistEventHandler m_pSavingEvent;

    private PalettePersistEventHandler m_pSaveEvent;

    private PaletteSetStateEventHandler m_pStateEvent;

    private PaletteSetFocusedEventHandler m_pFocusedEvent;

    private PaletteSetSizeEventHandler m_pSizeEvent;

    private PaletteSetMoveEventHandler m_pMovedEvent;

    private PaletteAddContextMenuEventHandler m_pAddContextMenuEvent;

    private PaletteSetDestroyEventHandler m_pDestroyEvent;

    private PaletteSetShowDockBarEventHandler m_pShowDockBarEvent;

    private PaletteSetHelpEventHandler m_pHelpEvent;

    private PaletteActivatedEventHandler m_pPaletteActivatedEvent;

    private PaletteSetTitleBarLocationChangeEventHandler m_pTitleBarLocationChanged;
    private PaletteSetMoveEventHandler m_pHostMovedEvent;
    private PaletteEnterSizeMoveEventHandler m_pHostEnterSizeMoveEvent;
    #region Event

    /// <summary>
    /// This event is invoked when the Focus of the PaletteSet changes
    /// This event means that an external Window related to this PaletteSet
    /// receives the Focus.
    /// </summary>
    public unsafe event PaletteSetFocusedEventHandler Focused
    {
      add
      {
        // Module1.fce is called only on the change from no handlers to one, with this event's own
        // flag value. Later adds, including the same handler again, just extend the list. Every
        // event here except PaletteSetTitleBarLocationChange follows this pattern.
        if ((MulticastDelegate) null == (MulticastDelegate) m_pFocusedEvent)
          Module1.fce(GetImpObj(), 1024);

        m_pFocusedEvent = (PaletteSetFocusedEventHandler) Delegate.Combine((Delegate) m_pFocusedEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetFocusedEventHandler setFocusedEventHandler = (PaletteSetFocusedEventHandler) Delegate.Remove((Delegate) m_pFocusedEvent, (Delegate) value);
        m_pFocusedEvent = setFocusedEventHandler;
        // Module1.fcf runs with the same value once the list becomes empty. Removing a handler
        // that was never added leaves the list unchanged. If the list was already empty, the call
        // is made again. A handler added twice needs two removals before the flag is released.
        if ((MulticastDelegate) null == (MulticastDelegate) setFocusedEventHandler)
          Module1.fcf(GetImpObj(), 1024);
      }
    }

    /// <summary>
    /// This event is invoked when the Help of the PaletteSet  is invoked.
    /// </summary>
    public unsafe event PaletteSetHelpEventHandler Help
    {
      add
      {
        if (m_pHelpEvent == null)
          Module1.fce(GetImpObj(), 512);

        m_pHelpEvent = (PaletteSetHelpEventHandler) Delegate.Combine((Delegate) m_pHelpEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetHelpEventHandler setHelpEventHandler = (PaletteSetHelpEventHandler) Delegate.Remove((Delegate) m_pHelpEvent, (Delegate) value);
        m_pHelpEvent = setHelpEventHandler;
        if (setHelpEventHandler == null)
          Module1.fcf(GetImpObj(), 512);
      }
    }

    /// <summary>
    /// This event is invoked just before the PaletteSet is restored after the Arx library is loaded.
    /// </summary>
    public unsafe event PalettePersistEventHandler Load
    {
      add
      {
        if (m_pLoadEvent == null)
          Module1.fce(GetImpObj(), 2);

        m_pLoadEvent = (PalettePersistEventHandler) Delegate.Combine((Delegate) m_pLoadEvent, (Delegate) value);
      }
      remove
      {
        PalettePersistEventHandler persistEventHandler = (PalettePersistEventHandler) Delegate.Remove((Delegate) m_pLoadEvent, (Delegate) value);
        m_pLoadEvent = persistEventHandler;
        if (persistEventHandler == null)
          Module1.fcf(GetImpObj(), 2);
      }
    }

    /// <summary>
    /// This event is invoked when the active palette changes
    /// </summary>
    public unsafe event PaletteActivatedEventHandler PaletteActivated
    {
      add
      {
        if (m_pPaletteActivatedEvent == null)
          Module1.fce(GetImpObj(), 8);

        m_pPaletteActivatedEvent = (PaletteActivatedEventHandler) Delegate.Combine((Delegate) m_pPaletteActivatedEvent, (Delegate) value);
      }
      remove
      {
        PaletteActivatedEventHandler activatedEventHandler = (PaletteActivatedEventHandler) Delegate.Remove((Delegate) m_pPaletteActivatedEvent, (Delegate) value);
        m_pPaletteActivatedEvent = activatedEventHandler;
        if (activatedEventHandler == null)
          Module1.fcf(GetImpObj(), 8);
      }
    }

    /// <summary>
    /// This event is invoked when the PaletteSet wants to add menu to context menu.
    /// </summary>
    public unsafe event PaletteAddContextMenuEventHandler PaletteAddContextMenu
    {
      add
      {
        if (m_pAddContextMenuEvent == null)
          Module1.fce(GetImpObj(), 16);

        m_pAddContextMenuEvent = (PaletteAddContextMenuEventHandler) Delegate.Combine((Delegate) m_pAddContextMenuEvent, (Delegate) value);
      }
      remove
      {
        PaletteAddContextMenuEventHandler menuEventHandler = (PaletteAddContextMenuEventHandler) Delegate.Remove((Delegate) m_pAddContextMenuEvent, (Delegate) value);
        m_pAddContextMenuEvent = menuEventHandler;
        if (menuEventHandler == null)
          Module1.fcf(GetImpObj(), 16);
      }
    }

    /// <summary>
    /// This event is invoked when the palette set is destroyed.
    /// </summary>
    public unsafe event PaletteSetDestroyEventHandler PaletteSetDestroy
    {
      add
      {
        if (m_pDestroyEvent == null)
          Module1.fce(GetImpObj(), 64);

        m_pDestroyEvent = (PaletteSetDestroyEventHandler) Delegate.Combine((Delegate) m_pDestroyEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetDestroyEventHandler setDestroyEventHandler = (PaletteSetDestroyEventHandler) Delegate.Remove((Delegate) m_pDestroyEvent, (Delegate) value);
        m_pDestroyEvent = setDestroyEventHandler;
        if (setDestroyEventHandler == null)
          Module1.fcf(GetImpObj(), 64);
      }
    }

    /// <summary>
    /// This event is invoked during enter/exit the window's size move.
    /// </summary>
    public unsafe event PaletteEnterSizeMoveEventHandler PaletteSetEnterSizeMove
    {
      add
      {
        if (m_pHostEnterSizeMoveEvent == null)
          Module1.fce(GetImpObj(), 4096);

        m_pHostEnterSizeMoveEvent = (PaletteEnterSizeMoveEventHandler) Delegate.Combine((Delegate) m_pHostEnterSizeMoveEvent, (Delegate) value);
      }
      remove
      {
        PaletteEnterSizeMoveEventHandler sizeMoveEventHandler = (PaletteEnterSizeMoveEventHandler) Delegate.Remove((Delegate) m_pHostEnterSizeMoveEvent, (Delegate) value);
        m_pHostEnterSizeMoveEvent = sizeMoveEventHandler;
        if (sizeMoveEventHandler == null)
          Module1.fcf(GetImpObj(), 4096);
      }
    }

    /// <summary>
    /// This event is invoked during the window's size move.
    /// </summary>
    public unsafe event PaletteSetMoveEventHandler PaletteSetHostMoved
    {
      add
      {
        if (m_pHostMovedEvent == null)
          Module1.fce(GetImpObj(), 2048);

        m_pHostMovedEvent = (PaletteSetMoveEventHandler) Delegate.Combine((Delegate) m_pHostMovedEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetMoveEventHandler setMoveEventHandler = (PaletteSetMoveEventHandler) Delegate.Remove((Delegate) m_pHostMovedEvent, (Delegate) value);
        m_pHostMovedEvent = setMoveEventHandler;
        if (setMoveEventHandler == null)
          Module1.fcf(GetImpObj(), 2048);
      }
    }

    /// <summary>
    /// This event occurs after the palette set is moved.
    /// </summary>
    public unsafe event PaletteSetMoveEventHandler PaletteSetMoved
    {
      add
      {
        if (m_pMovedEvent == null)
          Module1.fce(GetImpObj(), 256);

        m_pMovedEvent = (PaletteSetMoveEventHandler) Delegate.Combine((Delegate) m_pMovedEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetMoveEventHandler setMoveEventHandler = (PaletteSetMoveEventHandler) Delegate.Remove((Delegate) m_pMovedEvent, (Delegate) value);
        m_pMovedEvent = setMoveEventHandler;
        if (setMoveEventHandler == null)
          Module1.fcf(GetImpObj(), 256);
      }
    }

    /// <summary>
    /// This event is invoked when a user changes the setting of the visibility for the DockBar.
    /// </summary>
    public unsafe event PaletteSetShowDockBarEventHandler PaletteSetShowDockBar
    {
      add
      {
        if (m_pShowDockBarEvent == null)
          Module1.fce(GetImpObj(), 128);

        m_pShowDockBarEvent = (PaletteSetShowDockBarEventHandler) Delegate.Combine((Delegate) m_pShowDockBarEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetShowDockBarEventHandler barEventHandler = (PaletteSetShowDockBarEventHandler) Delegate.Remove((Delegate) m_pShowDockBarEvent, (Delegate) value);
        m_pShowDockBarEvent = barEventHandler;
        if (barEventHandler == null)
          Module1.fcf(GetImpObj(), 128);
      }
    }

    /// <summary>
    /// This event is invoked when the user change the TitleBarLocation.
    /// </summary>
    public event PaletteSetTitleBarLocationChangeEventHandler PaletteSetTitleBarLocationChange
    {
      add
      {
        // No native flag is set here. Handlers are invoked only through
        // FireTitleBarLocationChange.
        m_pTitleBarLocationChanged = (PaletteSetTitleBarLocationChangeEventHandler) Delegate.Combine((Delegate) m_pTitleBarLocationChanged, (Delegate) value);
      }
      remove
      {
        m_pTitleBarLocationChanged = (PaletteSetTitleBarLocationChangeEventHandler) Delegate.Remove((Delegate) m_pTitleBarLocationChanged, (Delegate) value);
      }
    }

    /// <summary>
    /// This event is invoked before the palette set is saved using the PaletteSetManager class:
    /// </summary>
    public unsafe event PalettePersistEventHandler Save
    {
      add
      {
        // Save and Saving share the native flag value 1. Module1.fce runs only when the first
        // handler of either event arrives, so adding to Save while Saving already has handlers
        // makes no native call.
        if (m_pSaveEvent == null && m_pSavingEvent == null)
          Module1.fce(GetImpObj(), 1);

        m_pSaveEvent = (PalettePersistEventHandler) Delegate.Combine((Delegate) m_pSaveEvent, (Delegate) value);
      }
      remove
      {
        PalettePersistEventHandler persistEventHandler = (PalettePersistEventHandler) Delegate.Remove((Delegate) m_pSaveEvent, (Delegate) value);
        m_pSaveEvent = persistEventHandler;
        // The shared flag is released only when both the Save and Saving lists are empty. Removing
        // the last Save handler leaves it set while Saving still has subscribers.
        if (persistEventHandler == null && m_pSavingEvent == null)
          Module1.fcf(GetImpObj(), 1);
      }
    }

    /// <summary>
    /// This event is invoked before the palette set is saved using the PaletteSetManager class:
    /// </summary>
    public unsafe event PalettePersistEventHandler Saving
    {
      add
      {
        if (m_pSaveEvent == null && m_pSavingEvent == null)
          Module1.fce(GetImpObj(), 1);

        m_pSavingEvent = (PalettePersistEventHandler) Delegate.Combine((Delegate) m_pSavingEvent, (Delegate) value);
      }
      remove
      {
        m_pSavingEvent = (PalettePersistEventHandler) Delegate.Remove((Delegate) m_pSavingEvent, (Delegate) value);
        // The same shared-flag rule as Save applies here: Module1.fcf runs only after both lists
        // are empty.
        if (m_pSaveEvent == null && m_pSavingEvent == null)
          Module1.fcf(GetImpObj(), 1);
      }
    }

    /// <summary>
    /// This event is invoked when the size of the PaletteSet changes
    /// This event means that the user did anchor the PaletteSet or
    /// unanchor it, moved it, or changed its size.
    /// </summary>
    public unsafe event PaletteSetSizeEventHandler SizeChanged
    {
      add
      {
        if (m_pSizeEvent == null)
          Module1.fce(GetImpObj(), 32);

        m_pSizeEvent = (PaletteSetSizeEventHandler) Delegate.Combine((Delegate) m_pSizeEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetSizeEventHandler setSizeEventHandler = (PaletteSetSizeEventHandler) Delegate.Remove((Delegate) m_pSizeEvent, (Delegate) value);
        m_pSizeEvent = setSizeEventHandler;
        if (setSizeEventHandler == null)
          Module1.fcf(GetImpObj(), 32);
      }
    }

    /// <summary>
    /// This event is invoked when the state of the PaletteSet changes
    /// </summary>
    public unsafe event PaletteSetStateEventHandler StateChanged
    {
      add
      {
        if (m_pStateEvent == null)
          Module1.fce(GetImpObj(), 4);

        m_pStateEvent = (PaletteSetStateEventHandler) Delegate.Combine((Delegate) m_pStateEvent, (Delegate) value);
      }
      remove
      {
        PaletteSetStateEventHandler stateEventHandler = (PaletteSetStateEventHandler) Delegate.Remove((Delegate) m_pStateEvent, (Delegate) value);
        m_pStateEvent = stateEventHandler;
        if (stateEventHandler == null)
          Module1.fcf(GetImpObj(), 4);
      }
    }

    #endregion

    internal unsafe ZcMgPaletteSet* GetImpObj()
    {
      // Every native call in this class goes through this reinterpretation of UnmanagedObject, so
      // they all act on the same native object.
      return (ZcMgPaletteSet*) UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Creates a palette set with the name as its title. Its state is not kept between sessions.
    /// </summary>
    public PaletteSet(string name)
      : this(name, Guid.Empty)
    {
    }

    /// <summary>
    /// Creates a palette set with the name as its title. The host keeps its state (place, size,
    /// dock side) under the Guid: it is restored when the set is first shown, which raises Load,
    /// and saved when the host closes, which raises Saving and Save.
    /// </summary>
    public unsafe PaletteSet(string name, Guid toolID)
    {
      if ((string) null == name)
        throw new ArgumentNullException(nameof (name));
      ZcMgPaletteSet* pImpl = (ZcMgPaletteSet*) Module1.@new(8UL);
      Attach(new IntPtr(pImpl != null ? Module1.ZcMgPaletteSet_Construct(pImpl, this, name, toolID) : (ZcMgPaletteSet*) 0L), true);
      EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.UIBindings.SystemVariables["COLORTHEME"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(NcPaintRefreshOnThemeChanged);
    }

    /// <summary>
    /// The native palette set is destroyed with its wrapper, unless the host destroyed it first
    /// (Disconnect).
    /// </summary>
    protected override unsafe void DeleteUnmanagedObject()
    {
      ZcMgPaletteSet* pImpl = GetImpObj();
      if (pImpl == null)
        return;
      Module1.ZcMgPaletteSet_Destruct(pImpl);
      Module1.delete((void*) pImpl, 8UL);
    }

    /// <summary>
    /// Places the palette last in the set; the host shows it on a tab of its own.
    /// </summary>
    private unsafe Palette AddCore(string name, ZcMgPalette* pPalette)
    {
      int index = GetImpObj()->add(name, pPalette);
      if (index < 0)
        throw new InvalidOperationException();
      return new Palette(this, index);
    }

    /// <summary>
    /// When COLORTHEME changes, the host paints the palette set's frame again in the new theme,
    /// with the icons kept for that theme.
    /// </summary>
    private unsafe void NcPaintRefreshOnThemeChanged(object sender, PropertyChangedEventArgs args)
    {
      GetImpObj()->ncPaint();
    }

    internal void FireLoad(IConfigurationSection section)
    {
      if (m_pLoadEvent == null)
        return;
      PalettePersistEventArgs e = new PalettePersistEventArgs(section);
                m_pLoadEvent(this, e);
    }

    internal void FireSaving(IConfigurationSection section)
    {
      if (m_pSavingEvent == null)
        return;
      PalettePersistEventArgs e = new PalettePersistEventArgs(section);
                m_pSavingEvent(this, e);
    }

    internal void FireSave(IConfigurationSection section)
    {
      if (m_pSaveEvent == null)
        return;
      PalettePersistEventArgs e = new PalettePersistEventArgs(section);
                m_pSaveEvent(this, e);
    }

    /// <summary>
    /// Gets or sets the side of the main window the palette set is docked on; None floats it. A
    /// side that DockEnabled does not allow throws.
    /// </summary>
    public unsafe DockSides Dock
    {
      get
      {
        return (DockSides) GetImpObj()->dock();
      }
      set
      {
        Interop.CheckBoolean(GetImpObj()->setDock((uint) value));
      }
    }

    

    /// <summary>
    /// It permits you to enumerate the Palette objects in a PaletteSet object.
    /// </summary>
    public virtual IEnumerator GetEnumerator()
    {
      // The enumerator is built over this set, and its items come from the same index-based access
      // as the indexer.
      return (IEnumerator) new PaletteEnumerator(this);
    }

    /// <summary>
    /// Activate the Palette the index indicated.
    /// </summary>
    public unsafe void Activate(int index)
    {
      // The index goes unchanged to the native call, and its result is passed to
      // Interop.CheckBoolean.
      Interop.CheckBoolean(Module1.glb((CZdUiPaletteSet*)GetImpObj(), index));
    }

        /// <summary>
        /// Adds a palette to the palette set. This method places the palette at the last position of the palette set, and returns the added palette.
        /// </summary>
        /// <param name="name">Specifies the name of the palette to add.</param>
        /// <param name="control">Specifies the windows control to add.</param>
        /// <returns>Palette object added.</returns>
        public unsafe Palette Add(string name, System.Windows.Forms.Control control)
    {
      // The native block is allocated before its constructor runs. If the constructor throws, the
      // block goes to the unwind helper with Module1.coz, the exception is rethrown, and AddCore
      // is never reached. If the allocation returns null, a null palette pointer is passed on to
      // AddCore.
      ZcMgWinformPalette* localPImplObj = (ZcMgWinformPalette*) Module1.@new(552UL);

      ZcMgWinformPalette* pPalette;
      try
      {
        pPalette = localPImplObj != null ? Module1.ezu(localPImplObj, control) : (ZcMgWinformPalette*) 0L;
      }
      catch
      {
        Module1.___CxxCallUnwindDelDtor((delegate* <void*, void>) &Module1.coz, (void*) localPImplObj);
        throw;
      }
      return AddCore(name, (ZcMgPalette*) pPalette);
    }

    /// <summary>
    /// Adds a palette with a <see cref="System.Windows.Media.Visual"/> as the content to
    /// the palette set. This method places the palette at the last position of the palette set,
    /// and returns the added palette.
    /// </summary>
    /// <param name="name">Specifies the name of the palette to add.</param>
    /// <param name="control">Specifies the Visual control to add.</param>
    /// <param name="bResizeContentToPaletteSize">true to resize the content to the dialog size; otherwise, false.</param>
    /// <returns>Palette object added.</returns>
    public unsafe Palette AddVisual(string name, System.Windows.Media.Visual control, [MarshalAs(UnmanagedType.U1)] bool bResizeContentToPaletteSize)
    {
      // In debug builds the assertion fires first, and release builds throw ArgumentNullException.
      // The control argument is checked the same way below.
      Debug.Assert((string) null != name);
      if ((string) null == name)
        throw new ArgumentNullException(nameof (name));
      byte num = null == control ? (byte) 0 : (byte) 1;
      Debug.Assert((int) num != 0);
      if (null == control)
        throw new ArgumentNullException(nameof (control));
      // This uses the same allocate-then-construct order as Add. Arguments are checked first, so
      // an invalid argument throws before any native memory is allocated.
      ZcMgWPFPalette* localPImplObj = (ZcMgWPFPalette*) Module1.@new(336UL);

      ZcMgWPFPalette* pPalette;
      try
      {
        pPalette = localPImplObj != null ? Module1.fah(localPImplObj, control, bResizeContentToPaletteSize) : (ZcMgWPFPalette*) 0L;
      }
      catch
      {
        Module1.___CxxCallUnwindDelDtor((delegate* <void*, void>) &Module1.coz, (void*) localPImplObj);
        throw;
      }
      return AddCore(name, (ZcMgPalette*) pPalette);
    }

    /// <summary>
    /// Adds a palette with a <see cref="System.Windows.Media.Visual"/> as the content to
    /// the palette set. This method places the palette at the last position of the palette set,
    /// and returns the added palette.
    /// </summary>
    /// <param name="name">Specifies the name of the palette to add.</param>
    /// <param name="control">Specifies the Visual control to add.</param>
    /// <returns>Palette object added.</returns>
    public Palette AddVisual(string name, System.Windows.Media.Visual control)
    {
      // By default, the content is resized to the palette size.
      return this.AddVisual(name, control, true);
    }

    /// <summary>
    /// Adds a palette with a <see cref="System.Windows.Media.Visual"/> as the content the palette
    /// set. The content is a custom ui with a browser object.
    /// </summary>
    /// <param name="name">Specifies the name of the palette to add.</param>
    /// <param name="control">Visual object.</param>
    /// <param name="htmlPage">Gets the URI to the source HTML file.</param>
    /// <param name="scriptableName">Gets the name of the scriptable object that can be called by JSScript.</param>
    /// <param name="bShowBrowserFirst">Do we show the browser first.</param>
    /// <returns>Palette object added.</returns>
    public unsafe Palette AddVisualBrowser(string name, System.Windows.Media.Visual control, string htmlPage, string scriptableName, [MarshalAs(UnmanagedType.U1)] bool bShowBrowserFirst)
    {
      Debug.Assert((string) null != name);
      if ((string) null == name)
        throw new ArgumentNullException(nameof (name));
      byte num = null == control ? (byte) 0 : (byte) 1;
      Debug.Assert((int) num != 0);
      if (null == control)
        throw new ArgumentNullException(nameof (control));
      // This follows the same checked, allocate-then-construct order as AddVisual. htmlPage and
      // scriptableName are passed through as given.
      ZcMgWPFBrowserPalette* localPImplObj = (ZcMgWPFBrowserPalette*) Module1.@new(400UL);

      ZcMgWPFBrowserPalette* pPalette;
      try
      {
        pPalette = localPImplObj != null ? Module1.fas(localPImplObj, control, htmlPage, scriptableName, bShowBrowserFirst) : (ZcMgWPFBrowserPalette*) 0L;
      }
      catch
      {
        Module1.___CxxCallUnwindDelDtor((delegate* <void*, void>) &Module1.coz, (void*) localPImplObj);
        throw;
      }
      return AddCore(name, (ZcMgPalette*) pPalette);
    }

    void ICollection.CopyTo(Array arr, int index)
    {
      int num = 0;
      if (0 >= Count)
        return;
      do
      {
        arr.SetValue((object) this[num], num + index);
      }
      while (++num < Count);
    }

    /// <summary>
    /// This method allows the CopyTo method to copy the contents of the PaletteSet to an array.
    /// </summary>
    public void CopyTo(Palette[] arr, int index)
    {
      int num = 0;
      if (0 >= Count)
        return;
      do
      {
        arr.SetValue((object) this[num], num + index);
      }
      while (++num < Count);
    }

    /// <summary>
    /// You do not need to maintain the Palette object with a variable to get rid of a Palette from a PaletteSet.
    /// But you need to hold one if you want to get the icon.
    /// Removes a <code>Palette</code> from the <code>PaletteSet</code>; this immediately removes the palette from the Palettes
    /// collection if the palette is in the collection (as well as removing it from the
    /// PaletteSet view). This method also handles cleaning up and removing any child
    /// paltette previously attached to the palette. The removed palette is
    /// immediately closed when the method returns.
    /// </summary>
    public unsafe void Remove(int index)
    {
            // The index goes unchanged to the native call, and its result is passed to
            // Interop.CheckBoolean.
            Interop.CheckBoolean(Module1.gkx((CZdUiPaletteSet*) GetImpObj(), index));
    }

    /// <summary>
    /// This function keeps a passed icon in the PaletteSet and also sets it to the PaletteSet window
    /// for the given theme, as the small or the large icon.
    /// </summary>
    public unsafe void SetThemedIcon(Icon value, [MarshalAs(UnmanagedType.U1)] bool bIsDark, [MarshalAs(UnmanagedType.U1)] bool bBigIcon)
    {
      HICON__* handle = (HICON__*) 0L;
      if (null != value)
      {
        IntPtr handle1 = value.Handle;
        handle = (HICON__*) handle1.ToPointer();
      }
      ZcColorThemeEnum theme = !bIsDark ? ZcColorThemeEnum.kColorThemeLight : ZcColorThemeEnum.kColorThemeDark;
      // The native call happens before the field is stored, so if it throws, the getter keeps
      // returning the previous icon. A null icon passes a null handle and clears the matching
      // field.
      Module1.gkw((CZdUiPaletteSet*) GetImpObj(), handle, theme, bBigIcon);
      // The stored field is picked by theme and size and backs the matching themed-icon property,
      // which returns the same object that was passed in.
      if (!bIsDark)
      {
        if (!bBigIcon)
          m_iconLight = value;
        else
          m_iconLightLarge = value;
      }
      else if (!bBigIcon)
        m_iconDark = value;
      else
        m_iconDarkLarge = value;
    }

    public void SetThemedIcon(Icon value, ColorThemeEnum theme)
    {
      // Any theme other than Light counts as dark. The same icon is set as both the small and the
      // large icon for that theme.
      bool bIsDark = (byte) (ColorThemeEnum.Light == theme ? 0 : 1) != 0;
      SetThemedIcon(value, bIsDark, false);
      SetThemedIcon(value, bIsDark, true);
    }

    private void OnPaletteSettingsPropertyChanged(object obj, PropertyChangedEventArgs args)
    {
      // Only CurrentTheme changes are forwarded, compared ordinally and case-sensitively, and any
      // other property name is ignored. StateChanged handlers then receive ThemeChange.
      if (!("CurrentTheme" == args.PropertyName))
        return;
      FireStateChange(StateEventIndex.ThemeChange);
    }

    internal void Disconnect()
    {
            Interop.SetAutoDelete((DisposableWrapper)this, false);
            if (this != null && (object)this != null)
                Dispose();
        }

    internal void FireAddContextMenuItems(List<MenuItem> menuitems, List<int> itemsIndex, int nHitFlag, int nRightClkTab)
    {
            PaletteAddContextMenuEventArgs e = new PaletteAddContextMenuEventArgs(menuitems, itemsIndex, nHitFlag, nRightClkTab);
      if (m_pAddContextMenuEvent != null)
                m_pAddContextMenuEvent(this, e);
    }

    internal void FireDestroy()
    {
      // Unsubscribing from COLORTHEME comes before the handler check, so it happens even when
      // nothing listens to PaletteSetDestroy.
      EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.UIBindings.SystemVariables["COLORTHEME"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(NcPaintRefreshOnThemeChanged);
      if (m_pDestroyEvent == null)
        return;
      EventArgs e = new EventArgs();
                m_pDestroyEvent(this, e);
    }

    internal void FireHelp()
    {
        if (m_pHelpEvent == null)
        return;
      PaletteSetHelpEventArgs e = new PaletteSetHelpEventArgs();
                m_pHelpEvent(this, e);
    }

    internal void FireHostEnterSizeMove([MarshalAs(UnmanagedType.U1)] bool value)
    {
      if (null == m_pHostEnterSizeMoveEvent)
        return;
      PaletteEnterSizeMoveEventArgs e = new PaletteEnterSizeMoveEventArgs(value);
                m_pHostEnterSizeMoveEvent(this, e);
    }

    internal void FireHostMoved(int x, int y)
    {
      if (null == m_pHostMovedEvent)
        return;
      PaletteSetMoveEventArgs e = new PaletteSetMoveEventArgs(x, y);
                m_pHostMovedEvent(this, e);
    }

    internal void FireMoved(int x, int y)
    {
        if (m_pMovedEvent == null)
        return;
      PaletteSetMoveEventArgs e = new PaletteSetMoveEventArgs(x, y);
                m_pMovedEvent(this, e);
    }

    internal unsafe void FirePaletteActivated(CZdUiPalette* pActivated, CZdUiPalette* pDeactivated)
    {
      Palette activated;
      Palette deactivated = activated = (Palette) null;
      // A null native pointer leaves the matching Palette null. The event arguments are built even
      // when no handler is attached.
      if (pDeactivated != null)
        activated = new Palette(this, pDeactivated);
      if (pActivated != null)
        deactivated = new Palette(this, pActivated);
      PaletteActivatedEventArgs e = new PaletteActivatedEventArgs(deactivated, activated);
      if (m_pPaletteActivatedEvent != null)
                m_pPaletteActivatedEvent(this, e);
    }

    internal unsafe void FireSetFocus(CWnd* pOldWnd)
    {
        if (null == m_pFocusedEvent)
        return;
      PaletteSetFocusedEventArgs e = new PaletteSetFocusedEventArgs();
                m_pFocusedEvent(this, e);
    }

    internal void FireShowDockBar([MarshalAs(UnmanagedType.U1)] bool bShow)
    {
      PaletteShowDockBarEventArgs e = new PaletteShowDockBarEventArgs(bShow);
      if (m_pShowDockBarEvent != null)
                m_pShowDockBarEvent(this, e);
    }

    internal unsafe void FireSizeChange(int cx, int cy)
    {
      // The method returns before any scale lookup when no handler is attached.
      if (m_pSizeEvent == null)
        return;
      nint h = (nint) new IntPtr((void*) Module1.GetDesktopWindow());
      Vector scale = GetDeviceIndependentScale(h);
      // Pixel sizes are divided by the scale returned for the desktop window to get
      // device-independent units. At a scale of 1.5, cx = 300 becomes 200. The scale comes from
      // the desktop window, not from this palette's own window.
      PaletteSetSizeEventArgs e = new PaletteSetSizeEventArgs(cx, cy, (double) cx / scale.X, (double) cy / scale.Y);
                m_pSizeEvent(this, e);
    }

    internal void FireStateChange(StateEventIndex value)
    {
        if (m_pStateEvent == null)
        return;
      PaletteSetStateEventArgs e = new PaletteSetStateEventArgs(value);
                m_pStateEvent(this, e);
    }

    internal void FireTitleBarLocationChange()
    {
      EventArgs e = new EventArgs();
      if (m_pTitleBarLocationChanged == null)
        return;
                m_pTitleBarLocationChanged(this, e);
    }

    /// <summary>
    /// This property gets and sets the icon of the PaletteSet
    /// </summary>
    public override Icon Icon
    {
      get
      {
        return this.GetIcon();
      }
      set
      {
        this.SetIcon(value);
      }
    }

    /// <summary>
    /// Get and set the current postion of the PaletteSet.
    /// Must be set when the PaltleSet is not visible.
    /// </summary>
    public override System.Drawing.Point Location
    {
      get
      {
        return EvnoTec.ZaldeLix.ApplicationServices.Application.ToSystemDrawingPoint(this.DeviceIndependentLocation);
      }
      set
      {
                // The point is converted and stored through DeviceIndependentLocation, so Location
                // and DeviceIndependentLocation describe the same position.
                System.Windows.Point windows = EvnoTec.ZaldeLix.ApplicationServices.Application.ToSystemWindowsPoint(value);
                DeviceIndependentLocation = windows;
      }
    }

    /// <summary>
    /// Get and set the size of the palette.
    /// If the PaletteSet is anchored, the PaletteSet does nothing.
    /// For visibility, you can set the size before set Visibility true.
    /// </summary>
    public override System.Drawing.Size Size
    {
      get
      {
                return EvnoTec.ZaldeLix.ApplicationServices.Application.ToSystemDrawingSize(this.DeviceIndependentSize);
      }
    }

    /// <summary>
    /// Get the anchored state of the PaletteSet
    /// </summary>
    public unsafe bool Anchored
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        // The same native pointer is read through its dock-bar type for this query.
        return Module1.gks((CZdUiDockControlBar*) GetImpObj());
      }
    }

    /// <summary>
    /// Get the MinimumSize of the palette set.
    /// </summary>
    public unsafe System.Drawing.Size MinimumSize
    {
      get
            {
                return m_minmaxsize;
            }
      set
            {
                m_minmaxsize = value;
                GetImpObj()->setMinimumSize(value.Width, value.Height);
            }
    }

    /// <summary>
    /// Get and set the size of the palette.
    /// If the PaletteSet is anchored, you can not set it correctly.
    /// because when the anchored is changed, the size is also changed.
    /// </summary>
    public override System.Windows.Size DeviceIndependentSize
    {
      get
      {
        return base.DeviceIndependentSize;
      }
      set
      {
                base.DeviceIndependentSize = value;
            }
    }

    /// <summary>
    /// Gets or sets the value indicating whether to display the window.
    /// For the PaletteSet, you must set the Visibility from flase to true firstly.
    /// </summary>
    public override unsafe bool Visible
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return base.Visible;
      }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        // The first show restores the state the host keeps under the set's Guid, raising Load,
        // in a floating frame when DockInFloatingFrame asks for one.
        if (value && !m_visibleFirstTime)
        {
          m_visibleFirstTime = true;
          GetImpObj()->restore(m_bDockInFloatingFrame);
        }
        base.Visible = value;
      }
    }

    /// <summary>
    /// This function give the icon object as the same one set by LargeDarkThemedIcon.
    /// </summary>
    public Icon LargeDarkThemedIcon
    {
      get
      {
        return m_iconDarkLarge;
      }
      set
      {
                SetThemedIcon(value, true, true);
            }
    }

    /// <summary>
    /// This function give the icon object as the same one set by DarkThemedIcon.
    /// </summary>
    public Icon DarkThemedIcon
    {
      get
      {
        return m_iconDark;
      }
      set
      {
                SetThemedIcon(value, true, false);
            }
    }

    /// <summary>
    /// This function give the icon object as the same one set by LargeLightThemedIcon.
    /// </summary>
    public Icon LargeLightThemedIcon
    {
      get
      {
        return m_iconLightLarge;
      }
      set
      {
                SetThemedIcon(value, false, true);
            }
    }

    /// <summary>
    /// Get and set the small icon for the light theme.
    /// </summary>
    public Icon LightThemedIcon
    {
      get
      {
        return m_iconLight;
      }
      set
      {
                SetThemedIcon(value, false, false);
            }
    }

    private System.Drawing.Icon m_iconLight;

    private Icon m_iconLightLarge;

    private Icon m_iconDark;

    private Icon m_iconDarkLarge;

    private bool m_visibleFirstTime;

    private bool m_bDockInFloatingFrame;

    private System.Drawing.Size m_minmaxsize;

    /// <summary>
    /// Decide whether the PaletteSet is created in a floating frame.
    /// Please set this property before the PaletteSet is shown firstly.
    /// </summary>
    public bool DockInFloatingFrame
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return this.m_bDockInFloatingFrame;
      }
      // Only the field is stored here, and no native call is made.
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        this.m_bDockInFloatingFrame = value;
      }
    }

        /// <summary>
        /// The counter, used to store the times the KeepFocus is set.
        /// </summary>
        private int m_keepFocus;

    /// <summary>
    /// Set or get whether do the focus keeping.
    /// </summary>
    public virtual bool KeepFocus
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
                return this.m_keepFocus > 0;
      }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        // KeepFocus is a counter, not a flag. Each true adds one, and each false removes one but
        // never goes below zero. The getter reports true while the count is positive, so setting
        // true twice and false once still reads true.
        if (value)
          ++this.m_keepFocus;
        else if (this.m_keepFocus > 0)
          --this.m_keepFocus;
      }
    }

    /// <summary>
    /// Gets or sets a value that indicates the location of the title bar.
    /// </summary>
    public unsafe PaletteSetTitleBarLocation TitleBarLocation
    {
      get
      {
        return (PaletteSetTitleBarLocation) Module1.gjz((CZdUiPaletteSet*) GetImpObj());
      }
      set
      {
        // The cast passes the numeric value straight through, so PaletteSetTitleBarLocation values
        // must match the native ZdUiTitleBarLocation values. The getter relies on the same match.
        Module1.gjy((CZdUiPaletteSet*) GetImpObj(), (CZdUiPaletteSet.ZdUiTitleBarLocation) value);
      }
    }

    /// <summary>
    /// This routine takes in a value from 0 to 100. 0 means transparency. 100 means opaque.
    /// </summary>
    public unsafe int Opacity
    {
      get
      {
        return Module1.gki((CZdUiPaletteSet*) GetImpObj());
      }
      set
      {
        // Values outside 0 to 100 throw before the native call.
        if (value < 0 || value > 100)
          throw new ArgumentOutOfRangeException();
        Module1.gkh((CZdUiPaletteSet*) GetImpObj(), value);
      }
    }

    /// <summary>
    /// Returns the number of items in the PaletteSet.
    /// </summary>
    public virtual unsafe int Count
    {
      get
      {
        return Module1.gji((CZdUiPaletteSet*) GetImpObj());
      }
    }

    public Palette this[int index]
    {
      get
      {
        // Each read builds a new Palette object, so the same index read twice yields two distinct
        // objects. The index is not range-checked here.
        return new Palette(this, index);
      }
    }

    /// <summary>
    /// Get or set whether to Rollup state the PaletteSet
    /// </summary>
    public unsafe bool RolledUp
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        // Any nonzero native value reads as rolled up.
        return Module1.gkg((CZdUiPaletteSet*) GetImpObj()) != 0;
      }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        if (value)
          Module1.gkf((CZdUiPaletteSet*) GetImpObj());
        else
          Module1.gke((CZdUiPaletteSet*) GetImpObj(), true);
      }
    }

    /// <summary>
    /// Get or set whether to support auto RollUp after the mouse leaves the PaletteSet
    /// </summary>
    public unsafe bool AutoRollUp
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.gkr((CZdUiPaletteSet*) GetImpObj()) != 0;
      }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        // The bool is passed to the native call as 0 or 1.
        int num = !value ? 0 : 1;
        Interop.CheckBoolean(Module1.gkq((CZdUiPaletteSet*) GetImpObj(), num));
      }
    }

    /// <summary>
    /// Set the Dock Side of the palette
    /// </summary>
    public unsafe DockSides DockEnabled
    {
      set
      {
        // The DockSides flags are passed as a raw uint. This property is write-only.
        Module1.gkt((CZdUiPaletteSet*) GetImpObj(), (uint) value);
      }
    }

    /// <summary>
    /// Gets or sets the behavior or appearance of the PaletteSet.
    /// </summary>
    public unsafe PaletteSetStyles Style
    {
      get
      {
        return (PaletteSetStyles) Module1.gkb((CZdUiPaletteSet*) GetImpObj());
      }
      set
      {
        // The flags are passed as a raw uint, so PaletteSetStyles values must match the native
        // style bits. The getter casts them back the same way.
        Module1.gka((CZdUiPaletteSet*) GetImpObj(), (uint) value);
      }
    }

    bool ICollection.IsSynchronized
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        // No locking is done, and SyncRoot returns the set itself.
        return false;
      }
    }

    object ICollection.SyncRoot
    {
      get
      {
        return (object) this;
      }
    }
  }
}
