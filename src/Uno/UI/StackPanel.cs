/*
 * Lays out children one after another along a vertical or horizontal axis. Measure sums the
 * children's margin-inclusive desired sizes along the axis and takes the largest across it.
 * Arrange places each child at the running offset inside the padding with that same extent.
 * Drawing skips children that lie fully above or below the viewport.
 */
using Uno.Collections;
using static Uno.Math;
using Uno.Graphics;
using Uno.Content.Models;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	public class StackPanel : Panel, INode
	{
		[DesignerName("Orientation")]
		[Extension]
		[Group("Layout")]
		public static StyleProperty<StackPanel, UI.Orientation> OrientationProperty =
			new StyleProperty<StackPanel, UI.Orientation>(UI.Orientation.Vertical, PropertyFlags.None, null);

		[Hide]
		public Orientation Orientation
		{
			[Hide]
			get { return GetValue(OrientationProperty); }
		}

		/// <summary>
		/// In the vertical case, children of 50x20 and 80x30 measure to 80x50, and with no children
		/// the result is zero.
		/// </summary>
		Float2 MeasureChildren(Float2 availableSize, MeasureFlags childFlags)
		{
			var orientation = Orientation;
			Float2 measuredsize = new Float2(0);
			for (int i = 0; i < Children.Count; ++i)
			{
				var c = Children[i];
				c.Measure(availableSize, childFlags);
				var childSize = c.DesiredSizeWithMargin;
				if (orientation == UI.Orientation.Horizontal)
				{
					measuredsize.X += childSize.X;
					measuredsize.Y = Math.Max(measuredsize.Y, childSize.Y);
				}
				else
				{
					measuredsize.X = Math.Max(measuredsize.X, childSize.X);
					measuredsize.Y += childSize.Y;
				}
			}
			return measuredsize;
		}

		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			var orientation = Orientation;
			// Children are asked for their minimum along the stacking axis, added to the flags
			// this panel received.
			var childflags = flags;
			if (orientation == UI.Orientation.Horizontal)
				childflags |= MeasureFlags.UseMinimumHorizontal;
			if (orientation == UI.Orientation.Vertical)
				childflags |= MeasureFlags.UseMinimumVertical;

			Float2 measuredsize = new Float2(0);

			if (HasChildren)
				measuredsize = MeasureChildren(availableSize, childflags);

			return ApplyMinSize(availableSize, measuredsize, flags);
		}

		protected override void OnDraw(Float2 origin)
		{
			DrawElementRectangle(origin);

			if (Children == null)
				return;
			
			for (int i = 0; i < Children.Count; ++i)
			{
				var c = Children[i];
				
                // Culling is vertical only. A child is drawn unless it ends above zero or starts
                // below the viewport height in layout units, which is viewport pixels divided by
                // ResolutionMultiplier.
                if (!(c.ActualPosition.Y + c.ActualSize.Y + origin.Y < 0) &&
	                !(c.ActualPosition.Y + origin.Y > Context.Viewport.Size.Y / Context.ResolutionMultiplier))
				{
					c.Draw(origin);
				}
			}
		}

		protected override Float2 ArrangeOverride(Float2 availableSize)
		{
			Float2 pos = new Float2(0);


			var orientation = Orientation;
			var padding = Padding;
			var offset = new Float2(padding.X, padding.Y);
			// The content area is the smaller of the desired and given size, less padding on both
			// sides. Padding of 5 on each side with a realsize of 100x100 leaves 90x90.
			var realsize = Math.Min(DesiredSize, availableSize);
			availableSize = realsize - new Float2(Padding.X, Padding.Y)
			              - new Float2(Padding.Z, Padding.W);

			if (HasChildren)
			{
				for (int i = 0; i < Children.Count; ++i)
				{
					var c = Children[i];
					var childSize = c.DesiredSizeWithMargin;
					if (orientation == UI.Orientation.Horizontal)
					{
						c.Arrange(new Float2(pos.X, 0)+offset, new Float2(childSize.X, availableSize.Y));
						pos.X += childSize.X;
						pos.Y = Math.Max(pos.Y, childSize.Y);
					}
					else
					{
						// Each child gets its own height and the full content width. Vertical
						// children of heights 20 and 30 get boxes at (5,5) sized 90x20 and at
						// (5,25) sized 90x30.
						c.Arrange(new Float2(0, pos.Y)+offset, new Float2(availableSize.X, childSize.Y));
						pos.Y += childSize.Y;
						pos.X = Math.Max(pos.X, childSize.X);
					}
				}
			}

			// The desired size is returned whatever size was given.
			return DesiredSize;
		}
	}
}
