// The one short example of the Uno.UI library: a root panel of controls on the headless window, used with the
// pointer and keyboard as a person would, printing each control's state and layout.
using System;
using Uno;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.UI;

static class Program
{
	static DockPanel root;
	static Window window;

	/// <summary>
	/// One frame runs in a fixed order: the frame starts, the root updates and draws, then Present
	/// prints one line through window.Output.
	/// </summary>
	static void Frame()
	{
		Application.Current.BeginFrame();
		root.Update();
		root.Draw();
		window.Present();
	}

	static Float2 Center(Element e) { return e.ToAbsolute(e.ActualSize / 2); }

	/// <summary>
	/// Presses and releases at the same point with no move, then runs one frame so the result is
	/// laid out before the next step.
	/// </summary>
	static void Click(Float2 at)
	{
		window.RaisePointerDown(at);
		window.RaisePointerUp(at);
		Frame();
	}

	static void Drag(Float2 from, Float2 to)
	{
		window.RaisePointerDown(from);
		window.RaisePointerMove(to);
		window.RaisePointerUp(to);
		Frame();
	}

	/// <summary>
	/// The position shown is the element's local origin mapped by ToAbsolute. The name is padded to
	/// 12 characters so the columns line up.
	/// </summary>
	static void Print(string name, Element e, string state)
	{
		var p = e.ToAbsolute(new Float2(0));
		Console.WriteLine(name.PadRight(12) + " at (" + p + ") size (" + e.ActualSize + ")  " + state);
	}

	static void Main()
	{
		// These instances must exist before the first frame draws; RoundedRectangle.Draw
		// dereferences the instance that its _TypeInit creates.
		Uno.Drawing.ImageRectangle._TypeInit();
		Uno.Drawing.Scale9Rectangle._TypeInit();
		Uno.Drawing.RoundedRectangle._TypeInit();
		window = Application.Current.Window;
		window.Title = "Uno.UI example";
		window.Size = new Int2(800, 600);
		window.Output = Console.Out;

		var button = new Button { Text = "Press" };
		int clicks = 0;
		button.Click += (sender, args) => clicks++;
		var checkBox = new CheckBox();
		var slider = new Slider();
		slider.SetValue(Element.WidthProperty, 200f);
		var textBox = new TextBox();
		textBox.SetValue(Element.WidthProperty, 200f);
		var controls = new StackPanel();
		controls.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
		controls.SetValue(DockPanel.DockProperty, Dock.Top);
		foreach (var c in new Element[] { button, checkBox, slider, textBox }) controls.Children.Add(c);

		var image = new Image();
		image.SetValue(Image.TextureProperty, new Texture2D(new Int2(64, 32)));
		image.SetValue(Element.HeightProperty, 64f);
		image.SetValue(DockPanel.DockProperty, Dock.Bottom);

		var lines = new StackPanel();
		for (int i = 1; i <= 40; i++) lines.Children.Add(new TextBlock { Text = "Line " + i });
		var scroller = new ScrollViewer { Content = lines };

		root = new DockPanel();
		foreach (var c in new Element[] { controls, image, scroller }) root.Children.Add(c);
		Input.Root = root;
		Frame();

		Click(Center(button));
		Click(Center(checkBox));
		// Drags inside the slider along local y 15, from x 15 to x 150, with both points mapped to
		// absolute coordinates.
		Drag(slider.ToAbsolute(new Float2(15, 15)), slider.ToAbsolute(new Float2(150, 15)));
		Click(Center(textBox));
		bool emptyFocused = textBox.IsFocused;
		// The keys edit in the middle of the text (two Lefts, a Backspace, an insert) and then at
		// its end. The printed text therefore shows where the caret went.
		window.RaiseTextInput("Hello");
		window.RaiseKeyDown(Key.Left);
		window.RaiseKeyDown(Key.Left);
		window.RaiseKeyDown(Key.Backspace);
		window.RaiseTextInput("L");
		window.RaiseKeyDown(Key.End);
		window.RaiseKeyDown(Key.Backspace);
		Frame();
		bool typedFocused = textBox.IsFocused;
		Drag(Center(scroller), Center(scroller) - new Float2(0, 100));
		var scrolled = scroller.ScrollPosition;
		// 120 frames at the 1/60 s step add two seconds before the scroll position is read again.
		for (int i = 0; i < 120; i++) Frame();
		Click(Center(button));

		Print("Button", button, "clicks " + clicks);
		Print("CheckBox", checkBox, "checked " + checkBox.IsChecked);
		Print("Slider", slider, "value " + slider.Value.ToString("0.0"));
		Print("TextBox", textBox, "text \"" + textBox.Text + "\", focused while typing " + (emptyFocused && typedFocused) + ", after the click elsewhere " + textBox.IsFocused);
		Print("ScrollViewer", scroller, "dragged to " + scrolled.Y + ", banded back to " + scroller.ScrollPosition.Y + " of " + scroller.MaxScroll.Y);
		Print("Image", image, "texture 64x32, " + image.StretchMode);
		Print("DockPanel", root, "children " + root.Children.Count);
		// Closing only marks the window. The final Frame still presents, so the window prints its
		// last frame line and its closing line.
		window.Close();
		Frame();
	}
}
