/*
 * Base class for element behaviors. OnAttached stores the element and OnDetached clears it. Every
 * input hook returns false, and OnDraw does nothing, unless overridden.
 */
using Uno.Graphics;
using Uno.Drawing;
using Uno.Scenes;
using Uno.Content;

namespace Uno.UI
{
	public abstract class Behavior
	{
		/// <summary>
		/// An override that skips this base call leaves Element unset, since only OnAttached and
		/// OnDetached write it.
		/// </summary>
		public virtual void OnAttached(Element elm)
		{
			Element = elm;
		}
		public virtual void OnDetached()
		{
			Element = null;
		}
		protected Behavior()
		{
		}
		Element _Element;
		protected Element Element
		{
			get { return _Element; }
			private set { _Element = value; }
		}
		public virtual bool OnPointerDown(PointerDownArgs args)
		{
			return false;
		}
		public virtual bool OnPointerMove(PointerMoveArgs args)
		{
			return false;
		}
		public virtual bool OnPointerUp(PointerUpArgs args)
		{
			return false;
		}
		public virtual bool OnKeyDown(KeyDownArgs args)
		{
			return false;
		}
		public virtual bool OnKeyUp(KeyUpArgs args)
		{
			return false;
		}
		public virtual bool OnTextInput(TextInputArgs args)
		{
			return false;
		}
		public virtual void OnDraw(Float2 origin)
		{
		}
	}
}
