namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	#region Palette Group and related
	/// <summary>
	/// Specifies the item types in the palette system.
	/// </summary>
	public enum CatalogItemType
	{
		/// <summary>
		/// Values are powers of two without [Flags], so combined values print as numbers.
		/// ItemUnknown is 0.
		/// </summary>
		ItemUnknown = 0x0,
		ItemTool = 0x1,
		ItemPackage = 0x2,
		ItemPalette = 0x4,
		ItemCategory = 0x8,
		ItemCatalog = 0x10,
		ItemStockTool = 0x20
	}

	/// <summary>
	/// There is no member for 0, so default(CatalogTypeFlags) has no name.
	/// </summary>
	public enum CatalogTypeFlags
	{
		Catalog = 0x1,
		StockToolCatalog = 0x2,
		ShapeCatalog = 0x4
	}

	/// <summary>
	/// Specifies the access right an to palette group.
	/// </summary>
	public enum AccessRight
	{
		/// <summary>
		/// Grants read access right.
		/// </summary>
		Read = 0x0001,

		/// <summary>
		/// Grants read-write access right.
		/// </summary>
		ReadWrite = 0x0002,

		/// <summary>
		/// Grants read-only access right.
		/// </summary>
		ReadOnlyFile = 0x0004
	}

	/// <summary>
	/// Specifies the download type
	/// </summary>
	public enum DownloadFlags
	{
		/// <summary>
		/// The item will be downloaded.
		/// </summary>
		Item = 0x1,
		/// <summary>
		/// All (0x1F) is 1 | 2 | 4 | 8 | 16, so it includes LinkedItem. ShowProgress (0x40) lies
		/// outside All and must be OR'ed in separately. 0x20 is unused.
		/// </summary>
		LinkedItem = 0x2,

		/// <summary>
		/// Image will be downloaded.
		/// </summary>
		Image = 0x4,

		/// <summary>
		/// StockTool will be downloaded.
		/// </summary>
		StockTool = 0x8,

		/// <summary>
		/// Child elements will be downloaded.
		/// </summary>
		Children = 0x10,

		/// <summary>
		/// All elements will be downloaded.
		/// </summary>
		All = 0x1F,

		/// <summary>
		/// Show download progress dialog.
		/// </summary>
		ShowProgress = 0x40
	}
	#endregion
}
