/*
 * Edits text in a TextBlock child. Typed characters and editing keys change Text at a caret index.
 * When wrapping is off, only a window of the string that fits the width is placed in the
 * TextBlock. Gaining focus starts platform text input and losing it ends it, and a press places
 * the caret and takes focus. Measure and draw both recompute the window, which is cached by text
 * and width.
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
	public class TextBox : ContentControl
	{
		/// <summary>
		/// Index in Text of the first character shown in the window.
		/// </summary>
		int _windowOffset = 0;
		Float3 _caretColor;
		float _textWindowCachedWidth;
		string _textWindowCachedText;
		public bool IsMultiLine { [Group("TextBox")] get { return _textBlock.IsTextWrapEnabled; } }
		[Group("TextBox"), DesignerName("Caret color"), Color]
		public Float3 CaretColor
		{
			[Group("TextBox"), DesignerName("Caret color"), Color]
			get
			{
				return _caretColor;
			}
			[Group("TextBox"), DesignerName("Caret color"), Color]
			set
			{
				if (_caretColor != value)
				_caretColor = value;
			}
		}

		TextBlock _textBlock;
		readonly Caret _caret;

		public TextBox()
		{
			_caret = new Caret();
			CaretColor = new Float3(1);
			VerticalContentAlignment = VerticalAlignment.Center;
			// Wrapping is off, so IsMultiLine is false and the text-window logic applies.
			Content = _textBlock = new TextBlock() { IsTextWrapEnabled = false };
		}

		protected override void OnGotFocus(GotFocusArgs args)
		{
			Application.Current.Window.BeginTextInput(TextInputHint.Standard);
			base.OnGotFocus(args);
		}

		protected override void OnLostFocus(LostFocusArgs args)
		{
			Application.Current.Window.EndTextInput();
			base.OnLostFocus(args);
		}

		protected override void OnTextInput(TextInputArgs args)
		{
			string txt = Text ?? "";
			for (int i = 0; i < args.Text.Length; i++)
			{
				char nChar = args.Text[i];
				switch (nChar)
				{
					case '\n':
					case '\r':
						continue;
					default: 
						// Newlines and any other character below a space are dropped, so the text
						// stays on one line.
						if (nChar < ' ')
						continue;
						break;
				}
				// Each kept character is inserted at the caret, which then moves right, e.g. "ab"
				// with the caret at 1 and 'x' typed gives "axb" with the caret at 2. txt is read
				// again after each insert.
				Text = txt.Substring(0, _caret.Position) + nChar + txt.Substring(_caret.Position);
				_caret.Position = _caret.Position + 1;
				txt = Text ?? "";
			}
		}
		
		protected override void OnKeyDown(KeyDownArgs args)
		{
			// Keys do nothing while Text is null.
			if (Text == null)
			return;
			string txt = Text ?? "";
			switch (args.Key)
			{
				case Key.Left:
				// The clamps keep Left from going below 0 and Right from passing the text length.
				_caret.Position = Math.Clamp(_caret.Position - 1, 0, _caret.Position);
				break;
				case Key.Right:
				_caret.Position = Math.Clamp(_caret.Position + 1, _caret.Position, Text.Length);
				break;
				case Key.End:
				_caret.Position = Text.Length;
				break;
				case Key.Home:
				_caret.Position = 0;
				break;
				case Key.Delete:
				if (_caret.Position < Text.Length)
				Text = txt.Substring(0, _caret.Position) + txt.Substring(_caret.Position + 1);
				break;
				case Key.Backspace:
				if (_caret.Position > 0)
				Text = txt.Substring(0, --_caret.Position) + txt.Substring(_caret.Position + 1);
				break;
				default:
				break;
			}
			base.OnKeyDown(args);
		}
		
		///<summary>Figures out which part of the string should be visible currently, for rendering.</summary>
		protected void FindTextWindow(Float2 availableSize)
		{
			string txt = Text ?? "";
			// Returns early when neither the text nor the width has changed since the last run.
			if (_textWindowCachedText == txt && _textWindowCachedWidth == availableSize.X)
			return;
			_textWindowCachedWidth = availableSize.X;
			_textWindowCachedText = txt;
			if (txt.Length == 0)
			{
				_textBlock.Text = "";
				return;
			}
			var fontRenderer = GetFontOrThrow().GetUsableRenderer();
			if (fontRenderer == null) return;

			float width = availableSize.X;
			
			// If the caret is left of the window, the window restarts 4 characters before the
			// caret, never below 0.
			while (_caret.Position < _windowOffset)
			{
				_windowOffset = _caret.Position - 4;
				if (_windowOffset < 0)
				_windowOffset = 0;
			}
			// The end shrinks from the full length until the slice starting at the offset measures
			// narrower than the width.
			int append = txt.Length;
			// Back off until we have enough characters to fit inside available space
			for (; append > _windowOffset; --append)
			{
				if (fontRenderer.MeasureStringInVirtualPixels(_textBlock, txt.Substring(_windowOffset, append - _windowOffset)).X < width)
				break;
			}
			// Back up until there's enough text to include the caret
			if (_caret.Position > append)
			{
				append = _caret.Position;
				for (; _windowOffset < append; ++_windowOffset)
				{
					if (fontRenderer.MeasureStringInVirtualPixels(_textBlock, txt.Substring(_windowOffset, append - _windowOffset)).X < width)
					break;
				}
			}
			_textBlock.Text = txt.Substring(_windowOffset, append - _windowOffset);
		}
		
		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			if (!IsMultiLine)
			FindTextWindow(availableSize);
			return base.MeasureOverride(availableSize, flags);
		}
		
		protected override void OnDraw(Float2 origin)
		{
			if (!IsMultiLine)
			FindTextWindow(ActualSize);
			
			base.OnDraw(origin);

			if (IsFocused)
			{
				// The caret is drawn at the content origin shifted by the padding. Invalidating on
				// every focused draw keeps redraws coming while focused.
				_caret.Draw(_textBlock, GetFontOrThrow().GetUsableRenderer(), origin + new Float2(Padding.X, Padding.Y), CaretColor);
				InvalidateVisual();
			}
		}
		
		protected override void OnPointerUp(PointerUpArgs args)
		{
			if (args.IsPointerCaptured)
			{
				args.ReleasePointer();
				args.IsHandled = true;
			}
			base.OnPointerUp(args);
		}
		protected override void OnPointerDown(PointerDownArgs args)
		{
			args.CapturePointer();
			_caret.SetPosition(GetFontOrThrow().GetUsableRenderer(), _textBlock, _textBlock.FromAbsolute(args.PointCoord));
			InvalidateVisual();
			_caret.ResetBlink();
			
			Focus();
			args.IsHandled = true;
			// The event is marked handled and bubbled explicitly, instead of calling the base
			// handler.
			BubbleEvent(args);
		}

		protected override void OnPointerMove(PointerMoveArgs args)
		{
			if (args.IsPointerCaptured)
			args.IsHandled = true;
			base.OnPointerMove(args);
		}

		protected override void OnTextChanged()
		{
			base.OnTextChanged();
			// The caret is clamped into the new text, so replacing Text from outside cannot leave
			// it past the end.
			_caret.Position = Math.Clamp(_caret.Position, 0, (Text ?? "").Length);
		}
	}
}
