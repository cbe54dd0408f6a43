/*
 * Displays a texture inside a layout element, sizing itself from the texture during layout and
 * scaling it when drawn. Measure fills in any axis the parent leaves open from the texture's
 * aspect, and arrange fits the desired aspect into the given box. Drawing either slices the
 * texture into nine parts or scales it with CalculateScale and centres it.
 */
using Uno.Graphics;
using Uno.Designer;
using Uno.Styling;
using Uno.Drawing;
using static Uno.Math;
using Uno.Content.Models;
using Uno.Platform;

namespace Uno.UI
{
	[Designer.Spawns("texture2D", "Texture")]
	public class Image : Element
	{
		[DesignerName("Texture")]
		[Extension]
		[Group("Image")]
		public static StyleProperty<Image, Texture2D> TextureProperty =
			new StyleProperty<Image, Texture2D>(null, PropertyFlags.None, null);

		[DesignerName("Stretch mode")]
		[Extension]
		[Group("Image")]
		public static StyleProperty<Image, StretchMode> StretchModeProperty =
			new StyleProperty<Image, StretchMode>(StretchMode.Uniform, PropertyFlags.None, null);

		[DesignerName("Stretch Direction")]
		[Extension]
		[Group("Image")]
		public static StyleProperty<Image, StretchDirection> StretchDirectionProperty =
			new StyleProperty<Image, StretchDirection>(StretchDirection.Both, PropertyFlags.None, null);
		
		/// <summary>
		/// The default margin has each of its four components at 10 and is read only when the
		/// stretch mode is Scale9.
		/// </summary>
		[Extension]
		[Group("Image")]
		public static StyleProperty<Image, Float4> Scale9MarginProperty =
			new StyleProperty<Image, Float4>(new Float4(10f), PropertyFlags.None, null);
		
		[Hide]
		public Texture2D Texture
		{
			[Hide]
			get { return GetValue(TextureProperty); }
		}

		[Hide]
		public StretchMode StretchMode
		{
			[Hide]
			get { return GetValue(StretchModeProperty); }
		}

		[Hide]
		public StretchDirection StretchDirection
		{
			[Hide]
			get { return GetValue(StretchDirectionProperty); }
		}

		[Hide]
		public Float4 Scale9Margin
		{
			[Hide]
			get { return GetValue(Scale9MarginProperty); }
		}


		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			var textureSize = Texture == null ? new Float2(0) : Texture.Size;
			bool useMinimumHorizontal = (flags & MeasureFlags.UseMinimumHorizontal) == MeasureFlags.UseMinimumHorizontal;
			bool useMinimumVertical = (flags & MeasureFlags.UseMinimumVertical) == MeasureFlags.UseMinimumVertical;

			// With both axes open, the image asks for exactly its texture size, or zero when there
			// is no texture.
			if (useMinimumHorizontal && useMinimumVertical)
				availableSize = textureSize;
			else
				if (useMinimumHorizontal)
			{
				switch(StretchMode)
				{
					case StretchMode.None:
					case StretchMode.Scale9:
						availableSize.X = textureSize.X;
						break;
					default:
						// Width follows the available height at the texture's aspect. A 200x100
						// texture with height 50 gives 100, which UpOnly raises to 200 and
						// DownOnly keeps at 100. A zero-height texture gives 0.
						availableSize.X = textureSize.Y == 0 ? 0 : (textureSize.X * availableSize.Y) / textureSize.Y;
						switch(StretchDirection)
						{
							case StretchDirection.UpOnly:
								availableSize.X = Math.Max(availableSize.X, textureSize.X);
								break;
							case StretchDirection.DownOnly:
								availableSize.X = Math.Min(availableSize.X, textureSize.X);
								break;
						}
						break;
				}
			}
			else if (useMinimumVertical)
			{
				switch (StretchMode)
				{
					case StretchMode.None:
					case StretchMode.Scale9:
						availableSize.Y = textureSize.Y;
						break;
					default:
						// Mirrors the horizontal case: height follows the available width at the
						// texture's aspect.
						availableSize.Y = textureSize.X == 0 ? 0 : (textureSize.Y * availableSize.X) / textureSize.X;
						switch (StretchDirection)
						{
							case StretchDirection.UpOnly:
								availableSize.Y = Math.Max(availableSize.Y, textureSize.Y);
								break;
							case StretchDirection.DownOnly:
								availableSize.Y = Math.Min(availableSize.Y, textureSize.Y);
								break;
						}
						break;
				}
			}
			return ApplyMinSize(availableSize, availableSize, flags);
		}


		protected override Float2 ArrangeOverride(Float2 avsize)
		{
			var av = DesiredSize;
			// The desired aspect is kept inside the given box. One axis takes the box's extent and
			// the other is scaled from DesiredSize, then clamped by the stretch direction. An
			// explicitly set Width or Height replaces the result.
			if (DesiredSize.Ratio > avsize.Ratio)
			{
				av.X = (DesiredSize.X * avsize.Y) / DesiredSize.Y;

				switch(StretchDirection)
				{
					case StretchDirection.UpOnly:
						av.X = Math.Max(av.X, DesiredSize.X);
						break;
					case StretchDirection.DownOnly:
						av.X = Math.Min(av.X, DesiredSize.X);
						break;
				}
				av.Y = avsize.Y;
			}
			else
			{
				av.Y = (DesiredSize.Y * avsize.X) / DesiredSize.X;
				switch(StretchDirection)
				{
					case StretchDirection.UpOnly:
						av.Y = Math.Max(av.Y, DesiredSize.Y);
						break;
					case StretchDirection.DownOnly:
						av.Y= Math.Min(av.Y, DesiredSize.Y);
						break;
				}
				av.X = avsize.X;
			}
			if (HasValue(WidthProperty))
				av.X = Width;
			if (HasValue(HeightProperty))
				av.Y = Height;

			return av;
		}

		protected override void OnDraw(Float2 origin)
		{
			if (Texture == null)
				return;
			
			var br = GetReadyBrush();
			if (br == null)
				return;

			br.TargetTexture = Texture;
			if (StretchMode == StretchMode.Scale9)
			{
				// Nine-slice drawing passes the margin along and fills the whole ActualSize, so
				// scaling and centring are skipped.
				Scale9Rectangle.Draw(origin, ActualSize, Texture.Size, br, Scale9Margin);
				return;
			}

			var zoom = CalculateScale();
			var size = Texture.Size * zoom;
			// The scaled size is clipped to the element and centred, and asize/size is the
			// fraction of the texture shown. A 100x50 texture at zoom 2 in a 150x150 element gives
			// size 200x100, asize 150x100, offset (0,25) and fraction (0.75,1).
			var asize = Math.Min(size, ActualSize);
			var aoffset = Math.Max(ActualSize / 2 - asize / 2, new Float2(0));
			ImageRectangle.Draw(origin + aoffset, asize, new Float2(0),	   asize / size, br);

		}

		private Float2 CalculateScale()
		{
			// This is the per-axis factor that makes the texture fill the element, or 1 without
			// stretching, and the direction clamp runs before the uniform choice. A 300x100
			// element with a 100x100 texture gives (3,1): Uniform makes it 1 and UniformToFill
			// makes it 3, while DownOnly first turns it into (1,1).
			var zoom = StretchMode == StretchMode.None ? new Float2(1) : ActualSize / Texture.Size.ToFloat2();

			switch(StretchDirection)
			{
				case StretchDirection.UpOnly:
					zoom = Math.Max(zoom, new Float2(1)); break;
				case StretchDirection.DownOnly:
					zoom = Math.Min(zoom, new Float2(1)); break;
			}

			switch(StretchMode)
			{
				case StretchMode.Uniform:
					zoom = new Float2(Math.Min(zoom.X, zoom.Y)); break;
				case StretchMode.UniformToFill:
					zoom = new Float2(Math.Max(zoom.X, zoom.Y)); break;
			}
			return zoom;
		}
	}
}
