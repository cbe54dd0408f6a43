/*
 * Measures, wraps and draws TextBlock text by rasterizing the block's FontFace into a bitmap font
 * for each pixel size. Those fonts are cached in a static dictionary and fed to one static
 * TextRenderer shared by all instances. Each public operation picks a font from font size times
 * absolute zoom and brackets its work with renderer.Begin and End. DrawTextBlock grows the shared
 * renderer to the text length first. It then draws either the lines the TextBlock stored in
 * WrappedLines during measuring or the whole text as one line, each line aligned and snapped to
 * whole device pixels.
 */
using Uno;
using Uno.Designer;

using Uno.Collections;
using Uno.Content.Fonts;
using Uno.Runtime.Implementation;
using Uno.Scenes;
using Uno.UI;

namespace Uno.UI
{
	/** Handles rendering of TextBlock. This implementation uses a pre-defined bitmap font to draw text. */
	public class DefaultTextRenderer : ITextRenderer
	{
		/// <summary>
		/// Keyed by face and integer pixel size; entries are only added here.
		/// </summary>
		static Dictionary<FontKey, BitmapFont> _bitmapFonts;

		/// <summary>
		/// Character capacity of the shared renderer, starting at 100.
		/// </summary>
		static int _maxCharCount;
		/// <summary>
		/// Replaced when capacity grows, so it must be read after EnsureRendererCapacity.
		/// </summary>
		static TextRenderer renderer;

		[Primary]
		private FontFace _FontFace;

		public virtual bool CanUse { get { return true; } }
		
		[Primary]
		public FontFace FontFace { [Primary] get { return _FontFace; } [Primary] set { _FontFace = value; } }

		/// <summary>
		/// Uses the clamped size times zoom without flooring; for example, size 2 at zoom 1.5 gives
		/// scaling 4 × 1.5 = 6.
		/// </summary>
		public virtual float GetLineHeightVirtual(TextBlock b)
		{
			if (FontFace == null) return 0;

			float scaling = Math.Clamp(b.FontSize, 4f, 100f) * b.AbsoluteZoom;
			return FontFace.GetLineHeight(scaling);
		}

		/// <summary>
		/// The result is in device pixels, because the bitmap font already includes zoom. Null text
		/// measures as zero.
		/// </summary>
		public virtual Float2 MeasureString(TextBlock b, string s)
		{
			if (s == null) return new Float2(0);
			var font = GetBitmapFont(b, true);
			renderer.Begin(font);
			Float2 result = renderer.MeasureString(s);
			renderer.End();

			return result;
		}

		/// <summary>
		/// For example, 30 device pixels at zoom 2 gives 15.
		/// </summary>
		public virtual Float2 MeasureStringInVirtualPixels(TextBlock t, string s)
		{
			return MeasureString(t, s) / t.AbsoluteZoom;
		}

		/// <summary>
		/// Size is in device pixels; TextBlock passes its available size times zoom.
		/// </summary>
		public virtual void WordWrap(TextBlock b, Float2 size, IList<string> result)
		{
			var font = GetBitmapFont(b, true);
			renderer.Begin(font);
			WordWrap(font, b.Text, size, result);			
			renderer.End();
		}

		/// <summary>
		/// ws marks the current line start, seg the current word start and whitespaceStart the
		/// whitespace that ended the last word. Pen X accumulates advances plus kerning, and
		/// whitespace only advances it. On overflow the line ends before the current word, or
		/// mid-word if the line holds only one word. Each break adds ascent plus descent to Y and
		/// stops once Y reaches the height, so later lines are dropped.
		/// </summary>
		void WordWrap(BitmapFont font, string str, Float2 size, IList<string> result)
		{
			// A zero or negative box yields no lines.
			if (size.Y <= 0 || size.X <= 0) return;

			Float2 pos = new Float2(0);

			int ws = 0;
			int seg = 0;
			int whitespaceStart = 0;
			bool hasSegment = false;

			char prev = '\0';
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];

				if (c < 255)
				{
					switch (c)
					{
						case ' ':
						case '\t':
						case '\n':

							if (hasSegment)
							{
								whitespaceStart = i;
								hasSegment = false;
							}
							
							// Tabs and newlines advance by the space glyph, truncated to an
							// integer.
							pos.X += (int)font.Glyphs[' '].Advance;
							prev = c;
							

							if (c == '\n')
							{
								// The emitted line excludes the newline, and the next one starts
								// after it.
								result.Add(str.Substring(ws, i - ws));

								pos.Y += font.Ascent + font.Descent;
								if (pos.Y >= size.Y) return;
								pos.X = 0;
								ws = i + 1;
								whitespaceStart = i + 1;
								prev = '\0';
							}

							continue;
					}
				}

				if (!hasSegment)
				{
					seg = i;
					hasSegment = true;
				}

				// A character missing from the font advances like a space. A missing kerning pair
				// leaves k at 0.
				BitmapFont.GlyphInfo info;
				if (font.Glyphs.TryGetValue(c, out info))
				{
					float k = 0;
					BitmapFont.CharPair kernPair = new BitmapFont.CharPair(prev, c);
					font.Kernings.TryGetValue(kernPair, out k);

					pos.X += (info.Advance + k);
				}
				else pos.X += font.Advances[' '];

				if (pos.X <= size.X)
				{
					prev = c;
					continue;
				}
				else
				{
					// For example, with "ab cd" where only "ab c" fits, 'd' overflows with ws 0
					// and seg 3. The line "ab" is emitted, and i becomes 2, so the loop resumes at
					// 'c'. The separating space ends up in neither line.
					if (ws < seg)
					{
						result.Add(str.Substring(ws, whitespaceStart - ws));

						
						pos.Y += font.Ascent + font.Descent;
						if (pos.Y >= size.Y) return;
						pos.X = 0;
						ws = seg;
						i = seg - 1;
					}
					else
					{
						// A single word wider than the box is cut before character i. Decrementing
						// i makes that character start the next line.
						result.Add(str.Substring(ws, i - ws));
						pos.Y += font.Ascent + font.Descent;
						if (pos.Y >= size.Y) return;
						pos.X = 0;
						ws = i;
						i--;
					}
					// Prevents kerning between the last character of one line and the first of the
					// next.
					prev = '\0';
				}
			}

			// Adds whatever follows the last break, unless a height cutoff already returned.
			if (ws < str.Length)
			{
				result.Add(str.Substring(ws, str.Length - ws));
			}
		}

		public virtual void DrawTextBlock(TextBlock b, Float2 origin)
		{
			if (FontFace == null || b.Text == null || b.Text.Length == 0) return;

			var text = b.Text;
			var font = GetBitmapFont(b, true);							

			// Must precede Begin because it may replace the static renderer.
			EnsureRendererCapacity(text.Length);
			
			renderer.Begin(font);

			renderer.Color = b.ForegroundColor;

			// Filled by TextBlock's measure pass; only used when wrapping is enabled.
			var lines = b.GetValue(TextBlock.WrappedLines);

			var padding = b.Padding;
			if (b.IsTextWrapEnabled)
			{
				float yOffset = 0;
				foreach (var line in lines)
				{
					var dim = Math.Ceil(renderer.MeasureString(line));					
					DrawLine(b, font, line, new Float2(padding.X, padding.Y) + origin, yOffset, dim);
					yOffset += dim.Y;					
				}
			}
			else
			{
				var dim = Math.Ceil(renderer.MeasureString(text));
				DrawLine(b, font, text, new Float2(padding.X, padding.Y) + origin, 0, dim);
			}

			renderer.End();
		}

		/// <summary>
		/// Alignment offset comes from ActualSize minus the line width. At width 100 with a 40 wide
		/// line, Center gives 30 and Right gives 60. The position is scaled by ResolutionMultiplier
		/// and shifted down by line height minus descent, then +0.5 and floor round it to the
		/// nearest pixel.
		/// </summary>
		void DrawLine(TextBlock b, BitmapFont font, string text, Float2 origin, float yOffset, Float2 dim)
		{
			float xOffset = 0;

			var a = b.TextAlignment;

			if (a == HorizontalAlignment.Center)
				xOffset = (b.ActualSize.X - dim.X) / 2;

			if (a == HorizontalAlignment.Right)
				xOffset = b.ActualSize.X - dim.X;
			
			float height = font.LineHeight;
			float yDescentOffset = (height - font.Descent);

			Float2 pos = new Float2(
				(float)Math.Floor((origin.X + xOffset) * Uno.Scenes.Context.ResolutionMultiplier + 0.5f), 
				(float)Math.Floor((origin.Y + yOffset) * Uno.Scenes.Context.ResolutionMultiplier + yDescentOffset + 0.5f));
			
			renderer.WriteString(pos, text);
		}

		BitmapFont GetBitmapFont(TextBlock b, bool includeZoom)
		{
			// For example, size 16 at zoom 1.25 gives 20, size 2 gives 4 and 150 gives 100, so
			// each face has at most 97 cached sizes.
			int scaling = (int)Math.Floor(Math.Clamp(b.FontSize * (includeZoom ? b.AbsoluteZoom : 1f), 4f, 100f));
			FontKey key = new FontKey(FontFace, scaling);

			BitmapFont result;
			if (!_bitmapFonts.TryGetValue(key, out result))
			{
				// Only the listed characters get glyphs; others use the space advance when
				// wrapping.
				result = FontFaceHelpers.RenderSpriteFont(FontFace, scaling, "!\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZÆØÅ[\\]^_`abcdefghijklmnopqrstuvwxyzæøå¨{|}~");
				_bitmapFonts.Add(key, result);
			}

			return result;
		}

		static void EnsureRendererCapacity(int maxCharCount)
		{
			if (maxCharCount <= _maxCharCount)
				return;
			// Grows by at least doubling: from 100, a 250-character text gives 250 and a
			// 120-character one gives 200. Capacity never shrinks.
			_maxCharCount = Math.Max(_maxCharCount * 2, maxCharCount);

			renderer = new TextRenderer(_maxCharCount, new SpriteFontShader());
		}
		
		static DefaultTextRenderer()
		{
			_bitmapFonts = new Dictionary<FontKey, BitmapFont>();
			_maxCharCount = 100;			
			renderer = new TextRenderer(_maxCharCount, new SpriteFontShader());
		}

		public DefaultTextRenderer()
		{
		}

		public DefaultTextRenderer(FontFace fontFace)
		{
			FontFace = fontFace;
		}

		[System.Serializable]
		private struct FontKey
		{
			public FontFace FontFace;
			public int Size;

			public override int GetHashCode()
			{
				// The hash is the face's hash plus the pixel size.
				return FontFace.GetHashCode() + Size;
			}

			public FontKey(FontFace fontFace, int size)
			{
				this.FontFace = fontFace;
				this.Size = size;
			}
		}
	}
}
