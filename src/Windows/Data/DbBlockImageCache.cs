/*
 * Declares the data shapes of a block preview cache. A lookup key is made of a file name, a block
 * name, a background color and a size. A cached entry holds its size, color, image source or
 * preview image path, and a type.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Media;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Internal;
namespace EvnoTec.ZaldeLix.Windows.Data
{
	public class DbBlockImageCache
	{
		/// <summary>
		/// Holds a color as separate int red, green and blue channels plus a filler, four ints in
		/// all.
		/// </summary>
		public class ZcGsColorRef
		{
			public int m_red;
			public int m_green;
			public int m_blue;
			public int m_filler;
			[return: MarshalAs(UnmanagedType.U1)]
			public bool op_Equality(DbBlockImageCache.ZcGsColorRef c2)
			{
				return false;
			}
		}
		public class BlockImageCacheKey
		{
			public string mFileName;
			public string mBlockName;
			public readonly DbBlockImageCache.ZcGsColorRef mBackgroundColor = new DbBlockImageCache.ZcGsColorRef();
			public int mWidth;
			public int mHeight;
		}
		public enum ImageCacheType
		{
			kNormal,
			kNAPlaceHolder
		}
		public class BlockImageCacheStruct
		{
			public int mWidth;
			public int mHeight;
			public DbBlockImageCache.ZcGsColorRef mGsColor;
			public ImageSource mImageSource;
			public string mPreviewImagePath;
			/// <summary>
			/// Tells whether the entry holds a normal rendering or a placeholder image.
			/// </summary>
			public DbBlockImageCache.ImageCacheType mImageCacheType;
		}
		private Dictionary<string, object> mDbBlockImageCache;
		public DbBlockImageCache()
		{
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool getCachedBlockBitmap(DbBlockImageCache.BlockImageCacheKey queryKey, ref DbBlockImageCache.BlockImageCacheStruct result)
		{
			return false;
		}
	}
}
