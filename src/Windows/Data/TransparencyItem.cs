/*
 * An immutable value pairing a Transparency with an error text and a layer value. Only the
 * constructors set the fields, and read-only properties expose them.
 */
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public struct TransparencyItem
	{
		private Transparency mTransparency;

		private string msErrorText;

		private int mnLayerValue;

		public int LayerValue
		{
			get
			{
				return mnLayerValue;
			}
		}

		public string ErrorText
		{
			get
			{
				return msErrorText;
			}
		}

		public Transparency Transparency
		{
			get
			{
				return mTransparency;
			}
		}

		internal TransparencyItem(Transparency transparency, string ErrorText, int nLayerValue)
		{
			mTransparency = transparency;
			msErrorText = ErrorText;
			mnLayerValue = nLayerValue;
		}

		/// <summary>
		/// The public constructor fixes the layer value at 0. Only the internal constructor takes
		/// it from a caller.
		/// </summary>
		public TransparencyItem(Transparency transparency, string ErrorText)
		{
			mTransparency = transparency;
			msErrorText = ErrorText;
			mnLayerValue = 0;
		}
	}
}
