/*
 * Multiply takes DstColor as the source RGB factor and Add keeps the destination at One. Screen
 * scales the destination RGB by OneMinusSrcColor. Every other mode falls to OneMinusSrcAlpha
 * over-blending, and the source alpha factor is One for all modes.
 */
using Uno;
using Uno.Graphics;

namespace Uno.Drawing
{
	/** The blend operands of each BlendMode, for premultiplied colors. */
	public static class BlendModeHelpers
	{
		public static BlendOperand GetSrcRgb(BlendMode mode)
		{
			return mode == BlendMode.Multiply ? BlendOperand.DstColor : BlendOperand.One;
		}

		public static BlendOperand GetSrcAlpha(BlendMode mode)
		{
			return BlendOperand.One;
		}

		public static BlendOperand GetDstRgb(BlendMode mode)
		{
			switch (mode)
			{
				case BlendMode.Add: return BlendOperand.One;
				case BlendMode.Screen: return BlendOperand.OneMinusSrcColor;
				default: return BlendOperand.OneMinusSrcAlpha;
			}
		}

		public static BlendOperand GetDstAlpha(BlendMode mode)
		{
			return mode == BlendMode.Add ? BlendOperand.One : BlendOperand.OneMinusSrcAlpha;
		}
	}
}
