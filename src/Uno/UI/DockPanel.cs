/*
 * Lays children along the panel's edges in child order, each docked child taking a strip from the
 * space earlier children left. Measuring recurses child by child, shrinking the available size and
 * combining extents. Arranging walks the same order, moving an offset and shrinking a remaining
 * rectangle. When LastChildFill is set, the last child gets everything left over regardless of its
 * Dock value, which defaults to Left.
 */
using Uno;
using Uno.Collections;
using Uno.UI;
using Uno.Scenes;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	/** Places elements on a specified side: Top, Bottom, Left or Right. */
	public class DockPanel : Panel
	{
		/// <summary>
		/// The setter invalidates layout so the change takes effect.
		/// </summary>
		private bool lastChildFill = true;

		/** Attaches a (bottom, top, left, right) dock position to an element for DockPanel.
		 * @param dock The location the element should be docked.
		*/
		[Designer.DesignerName("Dock")]
		[Designer.ChildExtension]
		[Designer.Group("Layout")]
		public static StyleProperty<Element, Dock> DockProperty;

		/** Makes the last child docked element fill any remaining space inside the dock panel. */
		[Designer.Group("Docking")]
		[Designer.DesignerName("Last child fill")]
		public bool LastChildFill { [Designer.Group("Docking")][Designer.DesignerName("Last child fill")] get { return lastChildFill; } [Designer.Group("Docking")][Designer.DesignerName("Last child fill")] set { lastChildFill = value; InvalidateLayout(); } }

		/// <summary>
		/// Returns the combined desired size of children from childIndex onward. Side docks add
		/// widths and take the larger height, while top and bottom docks add heights and take the
		/// larger width. For example, a Left child 50×20 followed by a fill child 30×40 gives
		/// 80×40.
		/// </summary>
		Float2 MeasureSubtree(int childIndex, Float2 availableSize, MeasureFlags flags, MeasureFlags fillFlags)
		{
			if (childIndex >= Children.Count) return new Float2(0);

			var child = Children[childIndex];
			
			// The fill child is measured with fillFlags, which earlier siblings may have narrowed.
			if (childIndex == Children.Count - 1)
			{
				if (LastChildFill)
				{
					child.Measure(availableSize, fillFlags);					
					return child.DesiredSizeWithMargin;
				}
			}

			switch (child.GetValue(DockProperty))
			{
				case Dock.Left:
				case Dock.Right:
					// Side docks are measured at minimum width so they claim only the width they
					// need.
					child.Measure(availableSize, flags | MeasureFlags.UseMinimumHorizontal);
					var childSize = child.DesiredSizeWithMargin;
					availableSize.X -= childSize.X;	
					
					// When the panel sizes to content vertically, the remaining height is raised
					// to this child's height. The fill child then drops minimum height so it
					// stretches to match.
					if ((flags & MeasureFlags.UseMinimumVertical) == MeasureFlags.UseMinimumVertical)
					{	
						availableSize.Y = Math.Max(child.DesiredSizeWithMargin.Y, availableSize.Y);
						fillFlags &= ~MeasureFlags.UseMinimumVertical;
					}
					
					var size = MeasureSubtree(childIndex + 1, availableSize, flags, fillFlags);
					return new Float2(childSize.X + size.X, Math.Max(childSize.Y, size.Y));
					
				case Dock.Top:
				case Dock.Bottom:
					child.Measure(availableSize, flags | MeasureFlags.UseMinimumVertical);
					childSize = child.DesiredSizeWithMargin;
					availableSize.Y -= childSize.Y;

					if ((flags & MeasureFlags.UseMinimumHorizontal) == MeasureFlags.UseMinimumHorizontal)
					{
						availableSize.X = Math.Max(childSize.X, availableSize.X);
						fillFlags &= ~MeasureFlags.UseMinimumHorizontal;
					}
					size = MeasureSubtree(childIndex + 1, availableSize, flags, fillFlags);
					return new Float2(Math.Max(childSize.X, size.X), childSize.Y + size.Y);					
			}

			// Reached for any Dock value other than the four handled sides.
			throw new System.Exception("Unknown dock mode");
		}

		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			// fillFlags start equal to flags.
			var desiredSize = MeasureSubtree(0, availableSize, flags, flags);
			return ApplyMinSize(availableSize, desiredSize, flags);
		}

		protected override Float2 ArrangeOverride(Float2 finalSize)
		{
			if (HasChildren)
			{
				var childOffset = new Float2(Padding.X, Padding.Y);
				// Remaining space is the desired size minus padding on all four sides.
				var size = DesiredSize - new Float2(Padding.X, Padding.Y) - new Float2(Padding.Z, Padding.W);

				for (int i = 0; i < Children.Count; i++) 
				{
					var child = Children[i];

					// The fill child takes the whole remaining rectangle at the current offset.
					if (LastChildFill && i >= Children.Count - 1)
					{
						child.Arrange(childOffset, size);
						continue;
					}

					var dock = child.GetValue(DockProperty);
					var childSize = child.DesiredSizeWithMargin;

					// Consumption is capped by what remains; a Left child 50 wide with 30 left
					// consumes 30.
					var dx = Math.Min(childSize.X, size.X);
					var dy = Math.Min(childSize.Y, size.Y);

					switch (dock)
					{
						case Dock.Left:
							child.Arrange(childOffset, new Float2(child.DesiredSizeWithMargin.X, size.Y));
							childOffset.X += dx;
							size.X -= dx;
							break;
						case Dock.Right:
							// Right docks sit against the right edge of the remaining rectangle,
							// so the offset stays put.
							child.Arrange(new Float2(childOffset.X + size.X - dx, childOffset.Y), new Float2(child.DesiredSizeWithMargin.X, size.Y));
							size.X -= dx;
							break;
						case Dock.Top:
							child.Arrange(childOffset, new Float2(size.X, child.DesiredSizeWithMargin.Y));
							childOffset.Y += dy;
							size.Y -= dy;
							break;
						case Dock.Bottom:
							child.Arrange(new Float2(childOffset.X, childOffset.Y + size.Y - dy), new Float2(size.X, child.DesiredSizeWithMargin.Y));
							size.Y -= dy;
							break;
					}
					// Keeps the remaining size from going negative for later children.
					size = Math.Max(size, new Float2(0));
				}
			}
			// DesiredSize is returned regardless of finalSize.
			return DesiredSize;
		}

		static DockPanel()
		{
			DockProperty = new StyleProperty<Element, Dock>(Dock.Left, PropertyFlags.None);
		}
	}
}
