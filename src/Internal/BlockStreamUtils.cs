/*
 * Static helpers for the block palette. Two static events store their subscribers in shared static
 * delegate fields, and the raise and notify methods invoke those fields. The other helpers split a
 * content key at '?', map icon view modes to thumbnail pixel sizes and turn a recent-block entry
 * into an absolute path under the block sync folder. The last helper writes a copy of a PNG with
 * one color made transparent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using EvnoTec.ZaldeLix.Windows.Data;
namespace EvnoTec.ZaldeLix.Internal
{
	public partial class BlockStreamUtils
	{
		private static EventHandler<BlockLibraryPathChangedEventArgs> mBlockLibraryPathChangedEventHandler = null;
		private static EventHandler<BlockPaletteNeedUpdateEventArgs> mBlockPaletteNeedUpdateHandler = null;
		/// <summary>
		/// Explicit accessors combine into the shared field; removing a handler that was never
		/// added leaves it unchanged.
		/// </summary>
		public static event EventHandler<BlockPaletteNeedUpdateEventArgs> BlockPaletteNeedUpdate
		{
			add
			{
				mBlockPaletteNeedUpdateHandler += value;
			}
			remove
			{
				mBlockPaletteNeedUpdateHandler -= value;
			}
		}
		public static event EventHandler<BlockLibraryPathChangedEventArgs> BlockLibraryPathChanged
		{
			add
			{
				mBlockLibraryPathChangedEventHandler += value;
			}
			remove
			{
				mBlockLibraryPathChangedEventHandler -= value;
			}
		}
		/// <summary>
		/// Passes the caller's sender and arguments through unchanged, calling subscribers in the
		/// order they subscribed; with no subscribers nothing happens.
		/// </summary>
		public static void raise_BlockPaletteNeedUpdate(object sender, BlockPaletteNeedUpdateEventArgs e)
		{
			if (mBlockPaletteNeedUpdateHandler != null)
			{
				mBlockPaletteNeedUpdateHandler(sender, e);
			}
		}
		public static void raise_BlockLibraryPathChanged(object sender, BlockLibraryPathChangedEventArgs e)
		{
			if (mBlockLibraryPathChangedEventHandler != null)
			{
				mBlockLibraryPathChangedEventHandler(sender, e);
			}
		}
		/// <summary>
		/// Builds the arguments from the path and raises with a null sender, so handlers must not
		/// rely on sender.
		/// </summary>
		public static void notifyBlockLibraryPathChanged(string strPath)
		{
			BlockLibraryPathChangedEventArgs args = new BlockLibraryPathChangedEventArgs(strPath);
			if (mBlockLibraryPathChangedEventHandler != null)
			{
				mBlockLibraryPathChangedEventHandler(null, args);
			}
		}
		public static void notifyBlockPaletteNeedUpdate(string strPath)
		{
			BlockPaletteNeedUpdateEventArgs args = new BlockPaletteNeedUpdateEventArgs(strPath);
			if (mBlockPaletteNeedUpdateHandler != null)
			{
				mBlockPaletteNeedUpdateHandler(null, args);
			}
		}
		public static Tuple<string, string> parseConentKey(string contentKey)
		{
			// Only the first two parts are used. For example, "lib.dwg?Door" gives ("lib.dwg",
			// "Door"), "a?b?c" gives ("a", "b") and drops "c", and a key with no '?' gives the
			// whole key with null; a null key throws.
			string[] parts = contentKey.Split(new char[] { '?' });
			if (parts.Length < 2)
			{
				return new Tuple<string, string>(contentKey, null);
			}
			return new Tuple<string, string>(parts[0], parts[1]);
		}
		public static int getThumbnailSize(BlockViewMode viewMode)
		{
			// Any other view mode gets 0.
			switch (viewMode)
			{
				case BlockViewMode.kExtraLargeIcon:
					return 128;
				case BlockViewMode.kLargeIcon:
					return 64;
				case BlockViewMode.kMediumIcon:
					return 32;
				case BlockViewMode.kSmallIcon:
					return 16;
				default:
					return 0;
			}
		}
		public static string combineRecentBlocksPath(Dictionary<string, string> recent_item)
		{
			// A missing "path", "provider_identifier" or "provider" key throws
			// KeyNotFoundException. For example, with provider "p", identifier "acct", path
			// "x\y.dwg" and sync folder "S", the result is "S\p\acct\x\y.dwg".
			string relativePath = recent_item["path"];
			string accountEmail = recent_item["provider_identifier"];
			return getAbsolutePath(recent_item["provider"], accountEmail, relativePath);
		}
		/// <summary>
		/// A provider's blocks are kept in the block sync folder, under the provider and the
		/// account; a path with no provider, or already rooted, is returned as it is, and so is
		/// every path while the host gives no sync folder.
		/// </summary>
		public static string getAbsolutePath(string provider, string accountEmail, string relativePath)
		{
			if (string.IsNullOrEmpty(provider) || string.IsNullOrEmpty(relativePath) || Path.IsPathRooted(relativePath))
			{
				return relativePath;
			}
			string syncFolder = OnBoardingStateContextBase.getBlockSyncFolder();
			if (string.IsNullOrEmpty(syncFolder))
			{
				return relativePath;
			}
			// A null account becomes an empty segment, which Path.Combine skips, giving
			// syncFolder\provider\relativePath.
			return Path.Combine(syncFolder, provider, accountEmail ?? string.Empty, relativePath);
		}

		public static void makeTransparentImage(string srcPngPath, string targetTransparentPngPath)
		{
			// A missing source file makes this do nothing and write no target.
			if (File.Exists(srcPngPath))
			{
				using (System.Drawing.Image source = System.Drawing.Image.FromFile(srcPngPath))
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(source))
				{
					// With no argument, GDI+ takes the color of the lower-left pixel as the
					// transparent color.
					bitmap.MakeTransparent();
					bitmap.Save(targetTransparentPngPath);
				}
			}
		}
	}
}
