// Stand-in for the Uno runtime's scene input (Uno.Scenes events, hit testing, pointer capture and focus), which
// can't be had. The window's pointer events go to the deepest element hit (or the one that captured the pointer),
// its keys and text to the focused element.
using System;
using System.Collections.Generic;
using Uno.Platform;

namespace Uno.Scenes
{
	public class SceneEventArgs : EventArgs
	{
		public INode Node { get; private set; }
		public bool IsHandled { get; set; }
		public SceneEventArgs(INode node) { Node = node; }
	}

	public abstract class PointerEventArgs : SceneEventArgs
	{
		public Float2 PointCoord { get; private set; }
		public int PointIndex { get; private set; }

		protected PointerEventArgs(INode node, Float2 pointCoord, int pointIndex) : base(node)
		{
			PointCoord = pointCoord;
			PointIndex = pointIndex;
		}

		public bool IsPointerCaptured { get { return Input.GetCapture(PointIndex) != null; } }
		public void CapturePointer() { Input.SetCapture(PointIndex, Node); }
		public void ReleasePointer() { Input.SetCapture(PointIndex, null); }
	}

	public class PointerDownArgs : PointerEventArgs { public PointerDownArgs(INode node, Float2 p, int index) : base(node, p, index) { } }
	public class PointerMoveArgs : PointerEventArgs { public PointerMoveArgs(INode node, Float2 p, int index) : base(node, p, index) { } }
	public class PointerUpArgs : PointerEventArgs { public PointerUpArgs(INode node, Float2 p, int index) : base(node, p, index) { } }

	public class KeyDownArgs : SceneEventArgs
	{
		public Key Key { get; private set; }
		public KeyDownArgs(INode node, Key key) : base(node) { Key = key; }
	}

	public class KeyUpArgs : SceneEventArgs
	{
		public Key Key { get; private set; }
		public KeyUpArgs(INode node, Key key) : base(node) { Key = key; }
	}

	public class TextInputArgs : SceneEventArgs
	{
		public string Text { get; private set; }
		public TextInputArgs(INode node, string text) : base(node) { Text = text; }
	}

	public class GotFocusArgs : SceneEventArgs { public GotFocusArgs(INode node) : base(node) { } }
	public class LostFocusArgs : SceneEventArgs { public LostFocusArgs(INode node) : base(node) { } }

	public class HitTestResult
	{
		public INode Node { get; private set; }
		public HitTestResult(INode node) { Node = node; }
	}

	public class HitTestArgs
	{
		readonly HitTestCallback _callback;
		public Float2 PointCoord { get; private set; }
		public HitTestArgs(Float2 pointCoord, HitTestCallback callback) { PointCoord = pointCoord; _callback = callback; }
		public void Hit(INode node) { _callback(new HitTestResult(node)); }
	}

	public static class Input
	{
		static INode _focused;
		static readonly Dictionary<int, INode> _captures = new Dictionary<int, INode>();

		/** The node that the window's events are routed into. */
		public static INode Root { get; set; }

		public static INode FocusedObject
		{
			get { return _focused; }
			set
			{
				if (value == _focused) return;
				var old = _focused;
				_focused = value;
				if (old != null) old.RaiseEvent(new LostFocusArgs(old));
				if (value != null) value.RaiseEvent(new GotFocusArgs(value));
			}
		}

		internal static INode GetCapture(int index) { INode n; return _captures.TryGetValue(index, out n) ? n : null; }

		internal static void SetCapture(int index, INode node)
		{
			if (node == null) _captures.Remove(index);
			else _captures[index] = node;
		}

		/** The deepest node hit at the point: the first that reports a hit. */
		public static INode HitTest(Float2 point)
		{
			INode hit = null;
			if (Root != null) Root.HitTest(new HitTestArgs(point, r => { if (hit == null) hit = r.Node; }));
			return hit;
		}

		internal static void SendPointer(int kind, Float2 point, int index)
		{
			var target = GetCapture(index) ?? HitTest(point) ?? Root;
			if (target == null) return;
			if (kind == 0) target.RaiseEvent(new PointerDownArgs(target, point, index));
			else if (kind == 1) target.RaiseEvent(new PointerMoveArgs(target, point, index));
			else target.RaiseEvent(new PointerUpArgs(target, point, index));
		}

		internal static void SendKeyDown(Key key) { if (_focused != null) _focused.RaiseEvent(new KeyDownArgs(_focused, key)); }
		internal static void SendTextInput(string text) { if (_focused != null) _focused.RaiseEvent(new TextInputArgs(_focused, text)); }
	}
}
