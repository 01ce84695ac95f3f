/*
 * Holds one lazily created, shared instance with a ColorThemeChanged event; FireColorThemeChanged,
 * reachable only inside the assembly, raises it with empty EventArgs.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal
{
    public sealed class ActiveThemeColor
    {
        private static ActiveThemeColor m_this;
        private ColorThemeChangedEventHandler m_ColorThemeChangedEvent;

        private ActiveThemeColor()
        {
        }

        public static ActiveThemeColor Instance()
        {
            // The first call creates the instance and every later call returns that same object.
            if (null == m_this)
            { m_this = new ActiveThemeColor(); }

            return m_this;
        }

        public event ColorThemeChangedEventHandler ColorThemeChanged
        {
            add { m_ColorThemeChangedEvent += value; }
            remove { m_ColorThemeChangedEvent -= value; }
        }

        internal void FireColorThemeChanged()
        {
            // With no subscribers the delegate is null, so nothing is raised.
            if (null != m_ColorThemeChangedEvent)
            {
                m_ColorThemeChangedEvent(this, new EventArgs());
            }
        }
    }
}
