/*
 * Scrolls its single child by arranging it at the negated scroll position, after measuring the
 * child at its minimum size along the scrollable axes. As initialized, only vertical scrolling is
 * allowed. Its default behavior, DefaultScrollViewerBehavior, turns pointer drags into changes of
 * ScrollPosition. After release, that behavior runs a per-draw velocity simulation that springs
 * back past the top and bottom edges.
 */
using System;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Platform;
using Uno;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	public class ScrollViewer : ContentControl
	{
		ScrollDirections allowedScrollDirections = ScrollDirections.Vertical;
		public ScrollDirections AllowedScrollDirections
		{
			get
			{
				return allowedScrollDirections;
			}
		}
		
		Float2 scrollPos;
		public Float2 ScrollPosition
		{
			get
			{
				return scrollPos;
			}
			set {
				// A change both redraws and re-lays out, because ArrangeOverride places the child
				// at the new offset.
				if (value != scrollPos)
				{
					scrollPos = value;
					InvalidateVisual();
					InvalidateLayout();
				}
			}
		}
		
		public Float2 MaxScroll
		{
			get
			{
				if (Content == null) return new Float2(0);
				// The range is how far the child's desired size exceeds the viewer, never below
				// zero, e.g. a child 500 tall in a viewer 200 tall gives 300.
				return Math.Max(Content.DesiredSize - ActualSize, new Float2(0));
			}
		}
		
		protected override bool RaiseHandledEvents
		{
			get
			{
				return true;
			}
		}
		
		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			// The content is measured with Fill plus minimum-size flags on the scrollable axes, so
			// it takes its natural extent there.
			var contentFlags = MeasureFlags.Fill;
			if ((AllowedScrollDirections & ScrollDirections.Horizontal) == ScrollDirections.Horizontal) contentFlags |= MeasureFlags.UseMinimumHorizontal;
			if ((AllowedScrollDirections & ScrollDirections.Vertical) == ScrollDirections.Vertical) contentFlags |= MeasureFlags.UseMinimumVertical;
			var desiredSize = new Float2(0);
			if (Content != null)
			{
				Content.Measure(availableSize, contentFlags);
				desiredSize = Content.DesiredSizeWithMargin;
			}
			
			// Unless the caller asked for minimum size on an axis, the viewer claims the whole
			// available size on that axis.
			if ((flags & MeasureFlags.UseMinimumHorizontal) != MeasureFlags.UseMinimumHorizontal) desiredSize.X = availableSize.X;
			if ((flags & MeasureFlags.UseMinimumVertical) != MeasureFlags.UseMinimumVertical) desiredSize.Y = availableSize.Y;
			
			return Math.Max(desiredSize, new Float2(MinWidth, MinHeight));
		}

		protected override Float2 ArrangeOverride(Float2 size)
		{
			var position = ScrollPosition;
			if (Content != null)
			{
				// Offsets on axes that cannot scroll are zeroed, so the child stays fixed on them.
				if ((AllowedScrollDirections & ScrollDirections.Horizontal) != ScrollDirections.Horizontal) position = new Float2(0, position.Y);
				if ((AllowedScrollDirections & ScrollDirections.Vertical) != ScrollDirections.Vertical) position = new Float2(position.X, 0);
				// The child gets its full desired size, not the viewer's, and the negative offset
				// moves the scrolled part into view.
				Content.Arrange(-position, Content.DesiredSize);
			}
			return Math.Min(size, DesiredSize);
		}

		protected override object GetClassDefaultValue(IStyleProperty property)
		{
			if (property == Element.BehaviorProperty)
			return new DefaultScrollViewerBehavior();
			return base.GetClassDefaultValue(property);
		}
	}
	
	class DefaultScrollViewerBehavior : Behavior
	{
		ScrollViewer ScrollViewer { get { return Element as ScrollViewer; } }
		
		Float2 ScrollPosition
		{
			get
			{
				return ScrollViewer.ScrollPosition;
			}
			set
			{
				ScrollViewer.ScrollPosition = value;
			}
		}
		Float2 MaxScroll { get { return ScrollViewer.MaxScroll; } }
		float AbsoluteZoom { get { return ScrollViewer.AbsoluteZoom; } }

		Float2 velocity;
		
		bool IsRubberBanding
		{
			get
			{
				// True while the position is past an edge and the velocity carries it back toward
				// the range, e.g. a position of -30 with a positive vertical velocity.
				return (velocity.Y < 0 && ScrollPosition.Y > MaxScroll.Y) || (velocity.Y > 0 && ScrollPosition.Y < 0);
			}
		}

		public override bool OnPointerDown(PointerDownArgs args)
		{
			// Only one pointer is tracked at a time; down holds its index, or -1 when none, and a
			// new press stops any fling.
			if (down == -1)
			{
				pointerPosition = args.PointCoord;
				down = args.PointIndex;
				args.CapturePointer();
				velocity = new Float2(0);
			}
			return false;
		}

		public override bool OnPointerMove(PointerMoveArgs args)
		{
			if (down == args.PointIndex)
			{
				var mov = args.PointCoord - pointerPosition;
				pointerPosition = args.PointCoord;
				// Velocity is smoothed as 40% of the old value plus half the negated move times
				// 32. It is negated because dragging down scrolls up, and divided by zoom so it is
				// in content units.
				velocity = velocity * 0.4f + (-mov * 32f / AbsoluteZoom) * 0.5f;
				mov = mov / AbsoluteZoom;
				
				// Dragging further past an edge is damped by a tenth of the overscroll, e.g. 50
				// units past the top divides the move by 5; within 10 units there is no damping.
				if (mov.Y > 0)
				{
					if(ScrollPosition.Y < 0)
						mov = mov / Math.Max(-ScrollPosition.Y * 0.1f, 1);
				}
				else if(mov.Y < 0) {
					if(ScrollPosition.Y > MaxScroll.Y)
						mov = mov / Math.Max((ScrollPosition.Y - MaxScroll.Y) * 0.1f, 1);
				}
				
				ScrollPosition = ScrollPosition - mov;
				Element.InvalidateVisual();
			}
			return false;
		}
		
		public override bool OnPointerUp(PointerUpArgs args)
		{
			if (down == args.PointIndex)
			{
				down = -1;
				args.ReleasePointer();
				// If the release happens while already heading back from overscroll, the velocity
				// is halved.
				if (IsRubberBanding)
				velocity *= 0.5f;
				Element.InvalidateVisual();
				_simulationTime = Time.FrameTimeDouble;
			}
			return false;
		}

		int down = -1;
		
		Float2 pointerPosition;

		public override void OnDraw(Float2 origin)
		{
			// Inertia advances by one frame interval per draw, and only while no pointer is
			// dragging.
			if (down == -1)
			UpdateSimulation();
		}
		
		double _simulationTime;
		
		void UpdateSimulation()
		{
			RunSimulation(Time.FrameIntervalDouble);
		}

		void RunSimulation(double timeStep)
		{
			// Past the top, vertical velocity keeps 85% and gains a quarter of the overscroll, at
			// least 1, e.g. at -40 it gains 10 and at -2 it gains 1.
			if (ScrollPosition.Y < 0)
			{
				velocity = new Float2(velocity.X, velocity.Y * 0.85f);
				velocity.Y -= Math.Min(ScrollPosition.Y * 0.25f, -1f);
			}
			else if (ScrollPosition.Y > MaxScroll.Y)
			{
				// Past the bottom the same spring pulls the other way, subtracting a quarter of
				// the overscroll, at least 1.
				velocity = new Float2(velocity.X, velocity.Y * 0.85f);
				velocity.Y -= Math.Max((ScrollPosition.Y - MaxScroll.Y) * 0.25f, 1f);
			}

			var wasRubberBanding = IsRubberBanding;

			// Above speed 5, velocity decays by three times the time step, and the position moves
			// by four times the velocity per second. Slower motion stops unless it is springing
			// back.
			if (Vector.Length(velocity) > (5))
			{
				velocity *= (float)(1d - (timeStep * 3));
				ScrollPosition = ScrollPosition + velocity * (float)timeStep * 4f;
			}
			else if (!IsRubberBanding)
			velocity = new Float2(0);
			
			// When rubber-banding starts or stops during this step, vertical motion ends and the
			// position snaps to the nearer edge, e.g. with MaxScroll 300 a position of 200 snaps
			// to 300.
			if (wasRubberBanding != IsRubberBanding)
			{
				velocity.Y = 0;
				if (ScrollPosition.Y > (MaxScroll.Y / 2))
				ScrollPosition = new Float2(ScrollPosition.X, MaxScroll.Y);
				else
				ScrollPosition = new Float2(ScrollPosition.X, 0);
			}
		}
	}
}
