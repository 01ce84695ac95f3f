/*
 * Declares the callback signature through which extraction errors are raised.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
	public delegate void DxErrorHandler(object sender, DxErrorEventArgs ea);
}
