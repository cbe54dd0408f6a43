/*
 * Checks the Uno.UI element tree on an 800x600 window. Each test builds a small tree and hands it
 * to Root, then checks layout results, how styles resolve, how pointer and keyboard input is
 * handled, or the sequence that Frames.Programs reports. Tests call Root before they read
 * ActualSize or raise window input, because Root creates the application, sizes the window and
 * sets Input.Root. With sets any style property by reflection so that trees can be built inline,
 * and At and Center turn element-local points into window coordinates. The expected values imply
 * text that is 8 units wide per character and 16 high per line.
 */
using System.Linq;
using Uno;
using Uno.Drawing;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Styling;
using Uno.UI;
using Xunit;

namespace Indigo.Tests
{
	/** Jobs 10 to 14: the Uno.UI library laid out, styled, used and drawn on the headless window (800x600). */
	public class UiTests
	{
		/// <summary>
		/// Starts a fresh application for each tree, so no window, input root or state carries over
		/// from an earlier Root call. The tree is then passed to Frames.Run, and the assertions
		/// that follow read its layout.
		/// </summary>
		static T Root<T>(T root) where T : Element
		{
			Frames.NewApplication();
			Application.Current.Window.Size = new Int2(800, 600);
			Input.Root = root;
			Frames.Run(root);
			return root;
		}

		static T With<T>(T e, IStyleProperty p, object value) where T : Element
		{
			// The property is only known as IStyleProperty, so the generic Styleable.SetValue is
			// closed over the property type's own generic arguments at run time. The value is
			// passed boxed, so its runtime type has to match that argument.
			typeof(Styleable).GetMethod("SetValue").MakeGenericMethod(p.GetType().GetGenericArguments()).Invoke(e, new[] { p, value });
			return e;
		}

		/// <summary>
		/// Window position of the element's local origin.
		/// </summary>
		static Float2 At(Element e) { return e.ToAbsolute(new Float2(0)); }
		/// <summary>
		/// Window position of the element's centre, which the input tests use to press on it.
		/// </summary>
		static Float2 Center(Element e) { return e.ToAbsolute(e.ActualSize / 2); }

		static TextBlock Text(string s) { return new TextBlock { Text = s }; }

		[Fact]
		public void Layout_docks_stacks_and_fills_with_margins_padding_and_explicit_sizes()
		{
			var top = With(Text("top"), DockPanel.DockProperty, Dock.Top);
			var left = With(With(Text("left"), DockPanel.DockProperty, Dock.Left), Element.WidthProperty, 100f);
			var right = With(With(Text("right"), DockPanel.DockProperty, Dock.Right), Element.MarginProperty, new Float4(5));
			var bottom = With(Text("bottom"), DockPanel.DockProperty, Dock.Bottom);
			var fill = new StackPanel();
			fill.Children.Add(Text("a"));
			fill.Children.Add(With(Text("b"), Element.HorizontalAlignmentProperty, HorizontalAlignment.Right));
			var dock = new DockPanel();
			foreach (var e in new Element[] { top, left, right, bottom, fill }) dock.Children.Add(e);
			Root(dock);

			// Docking takes space in child order. Top gets the full 800 width and one 16-high
			// line. Left then starts below it at y 16 and is 600 - 16 = 584 tall.
			Assert.Equal(new Float2(0, 0), At(top));
			Assert.Equal(new Float2(800, 16), top.ActualSize);
			Assert.Equal(new Float2(0, 16), At(left));
			Assert.Equal(new Float2(100, 584), left.ActualSize);
			// Right is 5 wide ("right" at 8 per char is 40) plus a margin of 5, so it sits at 800
			// - 5 - 40 = 755, and its top is 16 + 5 = 21.
			Assert.Equal(new Float2(800 - 5 - 40, 21), At(right));
			// Bottom is docked after Left, so it starts at x 100, and it sits one line above the
			// window's bottom edge.
			Assert.Equal(new Float2(100, 600 - 16), At(bottom));
			Assert.Equal(new Float2(100, 16), At(fill));
			// The last child fills what is left: width 800 - 100 - (40 + 2 * 5) = 650, height 600
			// - 16 - 16 = 568.
			Assert.Equal(new Float2(800 - 100 - 50, 600 - 32), fill.ActualSize);
			// Right-aligned "b" is 8 wide, so x = 100 + 650 - 8 = 742. It is the second stack
			// line, so y = 16 + 16 = 32.
			Assert.Equal(new Float2(100 + 650 - 8, 32), At(fill.Children[1]));

			dock.LastChildFill = false;
			Frames.Run(dock);
			// Once LastChildFill is off, the fill panel shrinks to its widest child (8) in width,
			// but its height still spans the remaining 568.
			Assert.Equal(new Float2(8, 600 - 32), fill.ActualSize);
		}

		[Fact]
		public void Alignment_places_content_and_a_content_control_shows_its_text()
		{
			var button = new Button { Text = "Go" };
			var panel = new Panel();
			panel.Children.Add(With(With(new Element(), Element.WidthProperty, 100f), Element.HorizontalAlignmentProperty, HorizontalAlignment.Center));
			panel.Children.Add(With(With(new Element(), Element.HeightProperty, 50f), Element.VerticalAlignmentProperty, VerticalAlignment.Bottom));
			panel.Children.Add(With(With(new Element(), Element.WidthProperty, 20f), Element.HorizontalAlignmentProperty, HorizontalAlignment.Right));
			panel.Children.Add(button);
			Root(panel);

			// Centred 100-wide child: (800 - 100) / 2 = 350. Bottom-aligned 50-high child: 600 -
			// 50 = 550. Right-aligned 20-wide child: 800 - 20 = 780.
			Assert.Equal(new Float2(350, 0), At(panel.Children[0]));
			Assert.Equal(new Float2(0, 550), At(panel.Children[1]));
			Assert.Equal(new Float2(780, 0), At(panel.Children[2]));
			// Setting Text on the button creates a centred TextBlock as its Content, and setting
			// Text back to null removes that Content.
			var label = (TextBlock)button.Content;
			Assert.Equal("Go", label.Text);
			Assert.Equal(HorizontalAlignment.Center, label.HorizontalAlignment);
			Assert.Equal(new Float2(16, 16), label.ActualSize);
			button.Text = null;
			Assert.Null(button.Content);

			var appearance = new CountingElement();
			var styled = With(With(new Button { Text = "Go" }, Element.HorizontalAlignmentProperty, HorizontalAlignment.Left), Control.AppearanceProperty, appearance);
			panel.Children.Add(styled);
			Frames.Run(panel);
			((TextBlock)styled.Content).Text = "Go further";
			Frames.Run(panel);
			// "Go further" is 10 characters, so 80 wide, plus the button's padding of 6 on each
			// side gives 92. The Appearance element is given the button's size, and its OnUpdate
			// count is expected to be 2 after the two runs.
			Assert.Equal(new Float2(92, 588), styled.ActualSize);
			Assert.Equal(styled.ActualSize, appearance.ActualSize);
			Assert.Equal(2, appearance.Updates);
		}

		class CountingElement : Element
		{
			/// <summary>
			/// Counts OnUpdate calls so that the test can check how often the appearance element
			/// was updated.
			/// </summary>
			public int Updates;
			protected internal override void OnUpdate() { Updates++; }
		}

		[Fact]
		public void Image_stretch_modes_and_directions_size_the_drawn_image()
		{
			var image = With(new Image(), Image.TextureProperty, new Texture2D(new Int2(100, 50)));
			Root(image);
			// On its own as the root, the image element takes the whole window.
			Assert.Equal(new Float2(800, 600), image.ActualSize);

			var panel = new StackPanel();
			// Each row holds a stretch direction and a texture width, and every texture is half as
			// tall as it is wide.
			foreach (var c in new[] { new object[] { StretchDirection.Both, 100 }, new object[] { StretchDirection.DownOnly, 100 }, new object[] { StretchDirection.UpOnly, 2000 } })
				panel.Children.Add(With(With(new Image(), Image.TextureProperty, new Texture2D(new Int2((int)c[1], (int)c[1] / 2))), Image.StretchDirectionProperty, c[0]));
			Root(panel);
			// In an 800-wide stack: Both scales the 100x50 texture up to 800x400. DownOnly may not
			// enlarge, so it stays 50 high. UpOnly may not shrink the 2000x1000 texture, so it
			// stays 1000 high.
			Assert.Equal(new[] { 400f, 50f, 1000f }, panel.Children.Select(e => e.ActualSize.Y).ToArray());
			// The third image starts below the first two: 400 + 50 = 450.
			Assert.Equal(new Float2(0, 450), At(panel.Children[2]));
		}

		[Fact]
		public void Local_zoom_scales_the_element_and_its_points()
		{
			var zoomed = With(new Panel(), Element.LocalZoomProperty, 2f);
			Root(zoomed);
			// A local zoom of 2 halves the layout size (800x600 becomes 400x300) and halves the
			// coordinates when mapping from absolute to local: (100, 100) becomes (50, 50).
			Assert.Equal(new Float2(400, 300), zoomed.ActualSize);
			Assert.Equal(new Float2(50, 50), zoomed.FromAbsolute(new Float2(100, 100)));
			Assert.Equal(2, zoomed.AbsoluteZoom);
		}

		[Fact]
		public void Styling_resolves_local_style_inherited_class_default_and_property_default()
		{
			var inner = new TextBlock();
			var panel = new StackPanel();
			panel.Children.Add(inner);
			var outer = new StackPanel();
			var direct = new TextBlock();
			outer.Children.Add(panel);
			outer.Children.Add(direct);
			Root(outer);

			// Without any local style, the values come from the class defaults: a panel Color with
			// zero alpha, white text, font size 16, the light font and button padding 6.
			Assert.Equal(new Float4(1, 1, 1, 0), panel.Color);
			Assert.Equal(new Float4(1), inner.Color);
			Assert.Equal(16f, inner.FontSize);
			Assert.Same(DefaultStyle.LightText, inner.Font);
			Assert.Equal(new Float4(6), new Button().Padding);

			// The font size set on outer reaches its direct TextBlock child but not the one nested
			// inside panel. New sliders still get their own class default of 16 and the semibold
			// font.
			outer.SetValue(Element.FontSizeProperty, 30f);
			Assert.Equal(30f, direct.FontSize);
			Assert.Equal(16f, inner.FontSize);
			Assert.Equal(16f, new Slider().FontSize);
			Assert.Same(DefaultStyle.SemiBoldText, new Slider().Font);

			// Assigning a Style on panel gives the nested TextBlock the green ForegroundColor, and
			// HasValue reports it as set. A later local assignment still overrides it.
			panel.Style = new GreenStyle();
			Assert.Equal(new Float4(0, 1, 0, 1), inner.ForegroundColor);
			Assert.True(inner.HasValue(Element.ForegroundColorProperty));
			inner.ForegroundColor = new Float4(1, 0, 0, 1);
			Assert.Equal(new Float4(1, 0, 0, 1), inner.ForegroundColor);
		}

		class GreenStyle : Style
		{
			public override object Evaluate(Styleable obj, object property)
			{
				// Only ForegroundColor is answered. Every other property gets NoValue, so it falls
				// through to the usual resolution.
				return property == Element.ForegroundColorProperty ? (object)new Float4(0, 1, 0, 1) : NoValue;
			}
		}

		[Fact]
		public void Change_callbacks_attach_the_class_default_behavior_once_and_put_text_into_a_text_block()
		{
			var scroller = new ScrollViewer();
			// The class-default behavior is created on first read, and reading it again returns
			// the same instance. Its private _Element field points back at the scroller.
			var behavior = scroller.Behavior;
			Assert.NotNull(behavior);
			Assert.Same(behavior, scroller.Behavior);
			Assert.Same(scroller, Frames.Get<Element>(behavior, "_Element"));

			// After InvalidateStyle the old behavior no longer refers to the scroller, and the
			// Behavior read afterwards is attached to it again.
			scroller.InvalidateStyle();
			Assert.Null(Frames.Get<Element>(behavior, "_Element"));
			Assert.Same(scroller, Frames.Get<Element>(scroller.Behavior, "_Element"));

			var control = new ContentControl { Text = "one" };
			var block = (TextBlock)control.Content;
			// Changing Text on a ContentControl reuses the existing TextBlock and only updates its
			// text.
			control.Text = "two";
			Assert.Same(block, control.Content);
			Assert.Equal("two", block.Text);
		}

		[Fact]
		public void A_button_clicks_only_when_released_over_it_and_a_check_box_toggles()
		{
			var button = new Button { Text = "Press" };
			var box = new CheckBox();
			int clicks = 0, checks = 0, unchecks = 0;
			button.Click += (s, e) => clicks++;
			box.Checked += (s, e) => checks++;
			box.Unchecked += (s, e) => unchecks++;
			var panel = new StackPanel();
			panel.Children.Add(button);
			panel.Children.Add(box);
			Root(panel);
			var window = Application.Current.Window;

			window.RaisePointerDown(Center(button));
			window.RaisePointerUp(Center(button));
			Assert.Equal(1, clicks);
			// A press on the button that is released elsewhere does not click.
			window.RaisePointerDown(Center(button));
			window.RaisePointerUp(new Float2(700, 500));
			Assert.Equal(1, clicks);

			// Each full press and release on the check box flips IsChecked and raises only the
			// matching event, once.
			window.RaisePointerDown(Center(box));
			window.RaisePointerUp(Center(box));
			Assert.True(box.IsChecked);
			Assert.Equal(1, checks);
			window.RaisePointerDown(Center(box));
			window.RaisePointerUp(Center(box));
			Assert.False(box.IsChecked);
			Assert.Equal(1, unchecks);
		}

		[Fact]
		public void A_slider_drag_sets_its_value()
		{
			var slider = With(new Slider(), Element.WidthProperty, 200f);
			var panel = new StackPanel();
			panel.Children.Add(slider);
			Root(panel);
			var window = Application.Current.Window;
			// Local points on the 200-wide slider: pressing at x 15 gives 0 and dragging to x 100
			// gives 50. Dragging past either end clamps the value to 0 or 100.
			window.RaisePointerDown(slider.ToAbsolute(new Float2(15, 15)));
			Assert.Equal(0, slider.Value);
			window.RaisePointerMove(slider.ToAbsolute(new Float2(100, 15)));
			Assert.Equal(50, slider.Value, 3);
			window.RaisePointerMove(slider.ToAbsolute(new Float2(-100, 15)));
			Assert.Equal(0, slider.Value);
			window.RaisePointerUp(slider.ToAbsolute(new Float2(300, 15)));
			Assert.Equal(100, slider.Value, 3);
			// Moves after the release no longer change the value.
			window.RaisePointerMove(slider.ToAbsolute(new Float2(15, 15)));
			Assert.Equal(100, slider.Value, 3);
		}

		[Fact]
		public void A_scroll_viewer_drag_scrolls_and_bands_back_from_past_its_end()
		{
			var lines = new StackPanel();
			for (int i = 0; i < 50; i++) lines.Children.Add(Text("line " + i));
			var scroller = Root(new ScrollViewer { Content = lines });
			var window = Application.Current.Window;
			// Fifty lines of 16 make 800 of content in a 600-high viewport, so the maximum scroll
			// is 200.
			Assert.Equal(800 - 600, scroller.MaxScroll.Y);

			window.RaisePointerDown(new Float2(400, 300));
			// Dragging the pointer up by 100 scrolls forward by 100.
			window.RaisePointerMove(new Float2(400, 200));
			Assert.Equal(100, scroller.ScrollPosition.Y);
			// Dragging down by 400 from there goes past the start, and the position is allowed to
			// go negative while the pointer is held.
			window.RaisePointerMove(new Float2(400, 600));
			Assert.True(scroller.ScrollPosition.Y < 0);
			window.RaisePointerUp(new Float2(400, 600));
			// After the release, repeated frames bring the position back to 0 and the content back
			// to its origin.
			for (int i = 0; i < 200; i++) Frames.Run(scroller);
			Assert.Equal(0, scroller.ScrollPosition.Y);
			Assert.Equal(new Float2(0), lines.ActualPosition);
		}

		[Fact]
		public void A_text_box_takes_focus_typing_caret_keys_and_deletion_and_releases_focus_on_a_click_elsewhere()
		{
			var textBox = With(new TextBox(), Element.WidthProperty, 200f);
			var panel = new StackPanel();
			panel.Children.Add(textBox);
			panel.Children.Add(new Button { Text = "elsewhere" });
			Root(panel);
			var window = Application.Current.Window;

			// Clicking the text box focuses it and turns on the window's text input.
			window.RaisePointerDown(Center(textBox));
			window.RaisePointerUp(Center(textBox));
			Assert.True(textBox.IsFocused);
			Assert.True(window.IsTextInputActive);

			// Trace: "Hello" leaves the caret at 5. The newline is not inserted, because the
			// result has none. Two Lefts move the caret to 3, and Backspace gives "Helo" with the
			// caret at 2. "L" gives "HeLlo", Home moves to 0 and Delete gives "eLlo". Left stays
			// at 0, "<" gives "<eLlo", and End and Right stay at 5. ">" then closes the text.
			window.RaiseTextInput("Hello\n");
			window.RaiseKeyDown(Key.Left);
			window.RaiseKeyDown(Key.Left);
			window.RaiseKeyDown(Key.Backspace);
			window.RaiseTextInput("L");
			window.RaiseKeyDown(Key.Home);
			window.RaiseKeyDown(Key.Delete);
			window.RaiseKeyDown(Key.Left);
			window.RaiseTextInput("<");
			window.RaiseKeyDown(Key.End);
			window.RaiseKeyDown(Key.Right);
			window.RaiseTextInput(">");
			Assert.Equal("<eLlo>", textBox.Text);

			// Clicking the other button takes focus away, and later text input no longer reaches
			// the box.
			window.RaisePointerDown(Center(panel.Children[1]));
			window.RaisePointerUp(Center(panel.Children[1]));
			Assert.False(textBox.IsFocused);
			Assert.False(window.IsTextInputActive);
			window.RaiseTextInput("x");
			Assert.Equal("<eLlo>", textBox.Text);
		}

		[Fact]
		public void A_text_box_shows_the_window_of_its_text_that_fits_around_the_caret()
		{
			var textBox = With(new TextBox(), Element.WidthProperty, 100f);
			var panel = new StackPanel();
			panel.Children.Add(textBox);
			Root(panel);
			textBox.Focus();
			Application.Current.Window.RaiseTextInput("abcdefghijklmnopqrstuvwxyz");
			Frames.Run(panel);
			// The inner TextBlock shows only part of the 26 letters, at least 10 of them, and the
			// part shown is the one containing the caret at the end.
			var shown = Frames.Get<TextBlock>(textBox, "_textBlock").Text;
			Assert.True(shown.Length < 26 && shown.Length >= 10);
			Assert.EndsWith("z", shown);

			// After Home and an insert, the visible part moves to the start of the text.
			Application.Current.Window.RaiseKeyDown(Key.Home);
			Application.Current.Window.RaiseTextInput("#");
			Frames.Run(panel);
			Assert.StartsWith("#a", Frames.Get<TextBlock>(textBox, "_textBlock").Text);

			textBox.Text = "abc";
			Frames.Run(panel);
			var text = Frames.Get<TextBlock>(textBox, "_textBlock");
			// Pressing at local x 17 in the three-letter text puts the caret after "ab" (the
			// boundary at 16), so "-" is inserted at index 2.
			Application.Current.Window.RaisePointerDown(text.ToAbsolute(new Float2(17, 5)));
			Application.Current.Window.RaisePointerUp(text.ToAbsolute(new Float2(17, 5)));
			Application.Current.Window.RaiseTextInput("-");
			Assert.Equal("ab-c", textBox.Text);

			textBox.Text = "";
			Frames.Run(panel);
			Assert.Equal("", Frames.Get<TextBlock>(textBox, "_textBlock").Text);
		}

		[Fact]
		public void Text_measures_by_the_font_and_wraps_words_at_the_available_width()
		{
			var block = With(Text("one two three four"), Element.WidthProperty, 72f);
			var panel = new StackPanel();
			panel.Children.Add(block);
			Root(panel);
			// At width 72 (9 characters): "one two" is 56 wide, but adding " three" would make 104
			// and "three four" would be 80. That gives three lines and a height of 3 * 16 = 48.
			Assert.Equal(new[] { "one two", "three", "four" }, block.GetValue(TextBlock.WrappedLines).ToArray());
			Assert.Equal(new Float2(72, 48), block.ActualSize);

			var single = Text("a\nbb");
			single.IsTextWrapEnabled = false;
			var renderer = DefaultStyle.LightText.GetUsableRenderer();
			panel.Children.Add(single);
			// With wrapping off, "a\nbb" measures as its widest line (2 * 8 = 16) by two lines
			// (32).
			Assert.Equal(new Float2(16, 32), renderer.MeasureString(single, single.Text));
			// GetUsableRenderer skips renderers whose CanUse is false and returns the first usable
			// one. An empty Font yields null.
			Assert.Same(renderer, new Font(new ITextRenderer[] { new Unusable(), renderer }).GetUsableRenderer());
			Assert.Null(new Font().GetUsableRenderer());

			// A TextBlock whose Font is null is still laid out, and the value 12 must not appear
			// in the sequence that Frames.Programs reports.
			Root(With(Text("none"), Element.FontProperty, null));
			Assert.DoesNotContain(12, Frames.Programs());
		}

		/// <summary>
		/// A renderer that always reports itself unusable, so GetUsableRenderer has to pass over
		/// it.
		/// </summary>
		class Unusable : DefaultTextRenderer { public override bool CanUse { get { return false; } } }

		[Fact]
		public void Drawing_uses_a_rectangle_per_brush_kind_and_scale9_for_scale9_images()
		{
			var texture = new Texture2D(new Int2(32, 32));
			var plain = new Element();
			var greet = With(new Element(), Element.BrushProperty, new Untitled.GreetBrush());
			var image = With(new Image(), Image.TextureProperty, texture);
			var nine = With(With(new Image(), Image.TextureProperty, texture), Image.StretchModeProperty, StretchMode.Scale9);
			var panel = new StackPanel();
			foreach (var e in new Element[] { plain, greet, image, nine }) panel.Children.Add(With(e, Element.HeightProperty, 40f));
			Root(panel);
			// Each 40-high element adds one entry in child order, once the entries equal to 12 are
			// excluded.
			Assert.Equal(new[] { 57, 56, 52, 49 }, Frames.Programs().Where(p => p != 12).ToArray());

			var solid = new SolidColorBrush { Color = new Float4(1, 0, 0, 1) };
			RoundedRectangle.Draw(new Float2(0), new Float2(10), solid, 3);
			ImageRectangle.Draw(new Float2(0), new Float2(10), new Float2(0), new Float2(1), solid);
			Scale9Rectangle.Draw(new Float2(0), new Float2(10), new Float2(32), solid, new Float4(2));
			// Each direct Draw call adds one entry after the first four.
			Assert.Equal(new[] { 58, 53, 50 }, Frames.Programs().Skip(4).Where(p => p != 12).ToArray());
		}

		[Fact]
		public void Elements_are_cached_once_stable_and_composited_with_their_effect()
		{
			var effect = new CountingEffect();
			var plain = With(new Element(), Element.HeightProperty, 40f);
			var withEffect = With(With(new Element(), Element.HeightProperty, 40f), Element.EffectProperty, effect);
			var later = With(new Element(), Element.HeightProperty, 40f);
			var panel = With(new StackPanel(), Element.ClippingModeProperty, ClippingMode.Never);
			panel.Children.Add(plain);
			panel.Children.Add(withEffect);
			panel.Children.Add(later);
			Root(panel);
			// With clipping off, the first run has no 54 entry and composites the effect once.
			// Each further run composites it again, so after two more runs there are two 54
			// entries and three composites.
			Assert.DoesNotContain(54, Frames.Programs());
			Assert.Equal(1, effect.Composits);
			Frames.Run(panel);
			Frames.Run(panel);
			Assert.Equal(2, Frames.Programs().Count(p => p == 54));
			Assert.Equal(3, effect.Composits);

			// Also turning off clipping on plain brings the count of 54 entries in the next run
			// down to one.
			var never = With(plain, Element.ClippingModeProperty, ClippingMode.Never);
			Frames.Run(panel);
			Assert.Equal(1, Frames.Programs().Count(p => p == 54));
		}

		class CountingEffect : Effect
		{
			public int Composits;
			/// <summary>
			/// Returning false keeps the effect from being bypassed, so Composit is reached on
			/// every draw the test counts.
			/// </summary>
			public override bool ShouldBypass { get { return false; } }
			public override void Composit(Texture2D visualCache, Float2 position) { Composits++; }
		}

		[Fact]
		public void A_layer_panel_draws_each_layer_over_the_ones_below()
		{
			var layers = new LayerPanel();
			for (int i = 0; i < 3; i++) layers.Children.Add(new Element());
			Root(layers);
			// Three layers alternate between 57 and 55, giving one 55 entry between each pair of
			// neighbouring layers.
			Assert.Equal(new[] { 57, 55, 57, 55, 57 }, Frames.Programs());
			// The count of locked framebuffers is the same after another run, so the framebuffers
			// taken while drawing the layers are given back.
			var locked = FramebufferPool.LockedCount;
			Frames.Run(layers);
			Assert.Equal(locked, FramebufferPool.LockedCount);

			var single = new LayerPanel();
			single.Children.Add(new Element());
			Root(single);
			// A single layer produces one 57 entry and no 55 entry.
			Assert.Equal(new[] { 57 }, Frames.Programs());
		}
	}
}
