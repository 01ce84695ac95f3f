namespace EvnoTec.ZaldeLix.Windows {

public sealed class PaletteSetDockSite {
	private unsafe CZdUiPaletteSetDockSite* m_pDockSite;

	public PaletteSetDockSite() {
	}

	/// <summary>
	/// Creates the native dock site on a side of the main window (one of the DockSides); until
	/// then Dock fails.
	/// </summary>
	unsafe public void Initialize( DockSides side ) {
		if( null == m_pDockSite ) {
			CZdUiPaletteSetDockSite* site = (CZdUiPaletteSetDockSite*)Module1.@new( 80ul );
			m_pDockSite = null != site ? Module1.CZdUiPaletteSetDockSite_Construct( site, (uint)side ) : (CZdUiPaletteSetDockSite*)0;
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	unsafe public bool Dock( PaletteSet paletteSet ) {
		ZcMgPaletteSet* impl = null;
		// A null palette set is passed on to the dock call as a null control bar rather than being
		// rejected.
		if( null != paletteSet ) {
			impl = paletteSet.GetImpObj();
		}
		return Module1.gle( m_pDockSite, (CControlBar *)impl );
	}

	unsafe public void Uninitialize() {
		Module1.delete( (void *)m_pDockSite, 80ul );
		// Cleared after deletion so that the released pointer is never used again.
		m_pDockSite = (CZdUiPaletteSetDockSite*)0;
	}
}

} // End of EvnoTec.ZaldeLix.Windows namespace
