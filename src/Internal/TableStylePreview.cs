/*
 * A Windows Forms control wrapper whose paint handler covers its whole area in black. It returns
 * its stored control handle as a native table style preview pointer only when InZcad is true.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public sealed class TableStylePreview : ControlWrapper
    {
        public TableStylePreview()
        {
        }

        unsafe protected CZcTableStylePreviewStatic* GetImpObj()
        {
            // Callers get a null pointer outside that host, so they must check the result before
            // using it.
            if (!InZcad)
            {
                return (CZcTableStylePreviewStatic*)null;
            }

            return (CZcTableStylePreviewStatic*)m_pCtrl.ToPointer();
        }

        protected sealed override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            using (System.Drawing.Brush brBlack = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
            {
                // The brush is disposed when the using block ends, right after the fill.
                e.Graphics.FillRectangle(brBlack, 0, 0, Width, Height);
            }
        }
    }
}
