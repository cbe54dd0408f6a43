/*
 * Declares the UI's layout and text enums and contracts: alignment, docking, orientation,
 * stretching, scrolling, clipping, visibility, measure flags, a text renderer interface and a
 * text-changed handler.
 */
using System;
using Uno;
using Uno.Collections;

namespace Uno.UI
{

	public enum ClippingMode
	{
		Optimized,
		Always,
		Never
	}

	public enum Dock
	{
		Left,
		Right,
		Top,
		Bottom
	}

	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right,
		Stretch
	}

	public interface ITextRenderer
	{
		float GetLineHeightVirtual (TextBlock b);
		Float2 MeasureString (TextBlock b, string s);
		Float2 MeasureStringInVirtualPixels (TextBlock b, string s);
		void WordWrap (TextBlock b, Float2 size, IList<string> result);
		bool CanUse { get; }
		void DrawTextBlock (TextBlock b, Float2 origin);
	}

	/// <summary>
	/// Fill is zero, so it means no flag is set; test it with equality, because HasFlag(Fill) is
	/// always true and x &amp; Fill is always zero.
	/// </summary>
	[Flags]
	public enum MeasureFlags
	{
		Fill = 0,
		UseMinimumHorizontal = 1,
		UseMinimumVertical = 2
	}

	public enum Orientation
	{
		Horizontal,
		Vertical
	}

	/// <summary>
	/// No member is zero, so default(ScrollDirections) matches no named value; Both equals 3.
	/// </summary>
	[Flags]
	public enum ScrollDirections
	{
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical
	}

	public enum StretchDirection
	{
		Both,
		UpOnly,
		DownOnly
	}

	public enum StretchMode
	{
		None,
		Fill,
		Scale9,
		Uniform,
		UniformToFill
	}

	public delegate void TextChangedHandler (object sender, TextChangedArgs args);

	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom,
		Stretch
	}

	public enum Visibility
	{
		Visible,
		Collapsed,
		Hidden
	}
}
