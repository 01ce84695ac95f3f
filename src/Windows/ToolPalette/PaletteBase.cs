/*
 * Declares a tool drag delegate and enumerates whether a tool ran from a left click or from a drop
 * in the drawing.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	public delegate void DragHandler(ValueType pTool, UInt32 dwKeyState, TPOperationFlag tpOperationFlag);



	public enum ExecutionContext
	{
		LeftButtonClicked = 0,
		DroppedInDrawing
	}
}
