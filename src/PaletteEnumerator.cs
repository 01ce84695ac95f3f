/*
 * Walks a PaletteSet by index, handing out a new Palette for the current position on each read of
 * Current.
 */
using EvnoTec.ZaldeLix.Windows;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using EvnoTec.ZaldeLix.Runtime;


class PaletteEnumerator : IEnumerator
{
    private PaletteSet m_col;
    private Int32 m_i;

    public PaletteEnumerator(PaletteSet col)
    {
        m_col = col;
        // Starts before the first palette, so the first MoveNext moves to index 0.
        m_i = -1;
    }

    public virtual Boolean MoveNext()
    {
        ++m_i;
        return (m_i < m_col.Count);
    }

    public virtual object Current
    {
        get
        {
            if (m_i >= 0 && m_i < m_col.Count)
                return new Palette(m_col, m_i);
            else
                throw new InvalidOperationException();
        }
    }

    public virtual void Reset()
    {
        m_i = -1;
    }
}
