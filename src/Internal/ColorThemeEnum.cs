/*
 * Three color theme choices, plus two change-notification delegates: one with sender and
 * EventArgs, one with no arguments.
 */
using System;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    public enum ColorThemeEnum
    {
        Dark,
        Light,
        User
    }

    /// <summary>
    /// 颜色模式变化事件
    /// </summary>
    public delegate void ColorThemeChangedEventHandler(
        object sender, System.EventArgs e
    );

    public delegate void ThemeChangedEventHandler();
}
