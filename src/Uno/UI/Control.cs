using Uno;
using Uno.Scenes;
using Uno.Designer;
using Uno.UI;
using Uno.Styling;

namespace Uno.UI
{
	public class Control: Element
	{
		/** Sets the element to use as appearance for the control. The Appearance element is added to a control as any other node.
		 * When an appearance element is present, it is drawn, arranged and hit-tested in place of the control itself.
		 */
		[Designer.Extension]
		[Designer.DesignerName("Appearance")]
		[Designer.Group("Style")]
		public static StyleProperty<Control, Element> AppearanceProperty;

		private Element _attachedAppearance;
		/// <summary>
		/// Reading this syncs the attachment: when the styled Appearance differs from the attached
		/// one, the old one gets OnRemoved and the new one OnAdded before it is returned, so any
		/// read can fire these callbacks.
		/// </summary>
		Element AttachedAppearance
		{
			get 
			{
				if (Appearance != _attachedAppearance)
				{
					if (_attachedAppearance != null)
						_attachedAppearance.OnRemoved(this);
					
					_attachedAppearance = Appearance;
					
					if (_attachedAppearance != null)
						_attachedAppearance.OnAdded(this);
				}

				return _attachedAppearance;
			}
		}

		/** Returns the appearance node of a control. */
		[Designer.Hide] public Element Appearance
		{
			[Designer.Hide]
			get { return GetValue(AppearanceProperty); }
		}
				
		protected internal override void OnUpdate()
		{
			if (AttachedAppearance == null) return;
			AttachedAppearance.OnUpdate();
		}

		protected override void OnDraw(Float2 origin)
		{
			if (AttachedAppearance != null)
			{
				AttachedAppearance.Draw(origin);
				return;
			}

			base.OnDraw(origin);
		}
		
		protected override Float2 MeasureOverride(Float2 size, MeasureFlags flags) 
		{
			return base.MeasureOverride(size, flags);
		}

		protected override Float2 ArrangeOverride(Float2 size) 
		{
			if (AttachedAppearance != null)
			{
				// The appearance is measured with Fill to the control's DesiredSize and arranged
				// at its own Position, so it always takes the control's size rather than its own.
				AttachedAppearance.Measure(DesiredSize, MeasureFlags.Fill);
				AttachedAppearance.Arrange(AttachedAppearance.Position, DesiredSize);
			}
			// The returned size never exceeds the size given to arrange.
			return Math.Min(size, DesiredSize);
		}

		protected override void OnHitTest(HitTestArgs args) 
		{
			if (AttachedAppearance != null)
			{
				AttachedAppearance.HitTest(args);
				return;
			}

			base.OnHitTest(args);
		}

		protected override void OnStylePropertyChanged(object property)
		{
			base.OnStylePropertyChanged(property);
			if (AttachedAppearance == null) return;
			// Invalidated after the base handling because the appearance is laid out from this
			// control's size.
			AttachedAppearance.InvalidateLayout();
			AttachedAppearance.InvalidateVisual();
		}

		static Control()
		{
			AppearanceProperty = new StyleProperty<Control, Element>(null, PropertyFlags.Cache);
		}
	}	
}
