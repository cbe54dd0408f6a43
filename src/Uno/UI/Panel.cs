using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	/** Is the base class for controls that act as containers (such as StackPanel and DockPanel).	*/
	public class Panel : Control
	{
		NodeCollection<Element> children;
		bool _childrenHitable = true;

		/** Returns whether the panel has any child elements. */
		[Designer.Hide] public bool HasChildren { [Designer.Hide] get { return children != null ? children.Count > 0 : false; } }

		[Designer.DesignerName("Is hitable")]
		[Designer.Group("Behavior")]
		private bool _IsHitable;

		/** Returns the child elements of the panel. */
		[Primary]
		public NodeCollection<Element> Children { [Primary] get { return children ?? (children = new NodeCollection<Element>(this)); } }
		
		/** Specifies if the panel should be \i hittable (i.e. if objects can be clicked) or not. Default is false. */
		[Designer.DesignerName("Is hitable")]
		[Designer.Group("Behavior")]
		public bool IsHitable { [Designer.Group("Behavior")][Designer.DesignerName("Is hitable")] get { return _IsHitable; } }
		
		/** Specifies if the children of the panel should be \i hittable (i.e. if objects can be clicked) or not. Default is true. */
		[Designer.DesignerName("Is children hitable")]
		[Designer.Group("Behavior")]
		public bool IsChildrenHitable { [Designer.Group("Behavior")][Designer.DesignerName("Is children hitable")] get { return _childrenHitable; } }

		protected override object GetClassDefaultValue(IStyleProperty prop)
		{
			// The default colour is fully transparent.
			if (prop == ColorProperty) return new Float4(1, 1, 1, 0);
			return Style.NoValue;
		}

		public override void InvalidateStyle()
		{
			base.InvalidateStyle();

			if (HasChildren)
			{
				for (int i = 0; i < Children.Count; i++) Children[i].InvalidateStyle();
			}
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			if (HasChildren)
			{
				for (int i = 0; i < Children.Count; i++) Children[i].Initialize();
			}
		}

		/// <summary>
		/// The panel's size comes from the base measure, not from its children. Children get Fill,
		/// plus the parent's minimum-size flag only on axes without an explicit Width or Height.
		/// </summary>
		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags) 
		{
			var childFlags = MeasureFlags.Fill;
			var result = base.MeasureOverride(availableSize, flags);
			if (!HasValue(WidthProperty))
				childFlags |= flags & MeasureFlags.UseMinimumHorizontal;

			if (!HasValue(HeightProperty))
				childFlags |= flags & MeasureFlags.UseMinimumVertical;

			for (int i = 0; i < Children.Count; i++)
				Children[i].Measure(availableSize, childFlags);

			return result;
		}

		protected override Float2 ArrangeOverride(Float2 size) 
		{			
			if (HasChildren)
			{
				// Each child is placed at its own Position shifted by the top-left padding and
				// given the whole padded inner size.
				for (int i = 0; i < Children.Count; i++) Children[i].Arrange(Children[i].Position + new Float2(Padding.X, Padding.Y), 
					DesiredSize - new Float2(Padding.X, Padding.Y) - new Float2(Padding.Z, Padding.W));
			}				
			return DesiredSize;
		}

		protected void DrawChildren(Float2 origin)
		{
			if (children == null) return;
			for (int i = 0; i < children.Count; i++) children[i].Draw(origin);
		}

		protected override void OnDraw(Float2 origin) 
		{
			// Children are drawn after the panel so they appear over it.
			base.OnDraw(origin);
			DrawChildren(origin);
		}

		protected override void OnHitTest(HitTestArgs args)
		{			
			if (IsChildrenHitable)
			{
				// Walks in reverse draw order, so the topmost child is hit-tested first.
				for (int i = Children.Count; i-- > 0;)
					Children[i].HitTest(args);
			}

			// The panel itself is tested after its children, and only when IsHitable is set (false
			// by default).
			if (IsHitable) base.OnHitTest(args);
		}

		public override bool HitTest(Float2 point)
		{
			if (IsHitable) return base.HitTest(point);
			return false;
		}

		protected internal override void OnUpdate()
		{
			for (int i = 0; i < Children.Count; i++) Children[i].Update();
		}
		
		protected internal override void OnBackgroundChanged()
		{
			for (int i = 0; i < Children.Count; i++) Children[i].OnBackgroundChanged();
		}
	}
}
