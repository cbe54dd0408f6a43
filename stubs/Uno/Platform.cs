// Stand-in for the Uno runtime's application, time, window and audio (Uno.Application, Uno.Time, Uno.Platform,
// Experimental.Audio), which can't be had. Headless: the window prints its setup, one line per presented frame and
// its closing; key, text and pointer events are raised on it as a keyboard and pointer would. There is no sound device.
using System;
using System.IO;
using Uno.Graphics;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno
{
	public class Application
	{
		public static Application Current = new Application();

		public const double FrameInterval = 1.0 / 60.0;
		public double FrameTime { get; private set; }
		public int FrameIndex { get; private set; }
		public Float4 ClearColor { get; set; }
		public readonly Uno.Platform.Window Window = new Uno.Platform.Window();

		/** Starts the next frame: the frame time advances 1/60 s and the frame's draw log starts empty. */
		public void BeginFrame()
		{
			if (FrameIndex > 0) FrameTime += FrameInterval;
			FrameIndex++;
			DrawLog.Frame.Clear();
		}
	}

	public static class Time
	{
		public static double FrameTimeDouble { get { return Application.Current.FrameTime; } }
		public static double FrameIntervalDouble { get { return Application.FrameInterval; } }
	}
}

namespace Uno.Platform
{
	public enum Key { Unknown, Backspace, Tab, Enter, Escape, Space, Left, Up, Right, Down, Home, End, Delete }
	public enum PointerCursor { Default, None }
	public enum TextInputHint { Standard }

	public class KeyEventArgs : EventArgs
	{
		public Key Key { get; private set; }
		public KeyEventArgs(Key key) { Key = key; }
	}

	public class Window
	{
		public TextWriter Output = Console.Out;
		public string Title { get; set; }
		public bool Fullscreen { get; set; }
		public Int2 Size { get; set; }
		public PointerCursor PointerCursor { get; set; }
		public bool IsClosed { get; private set; }
		public bool IsTextInputActive { get; private set; }
		public event EventHandler<KeyEventArgs> KeyDown;

		Framebuffer _backbuffer;
		int _presented;

		public Window() { Size = new Int2(1280, 720); }

		/** The window's own framebuffer, the size of the window. */
		public Framebuffer Backbuffer
		{
			get
			{
				if (_backbuffer == null || _backbuffer.Size.X != Size.X || _backbuffer.Size.Y != Size.Y)
					_backbuffer = new Framebuffer(Size, Format.RGBA8888, true);
				return _backbuffer;
			}
		}

		public void BeginTextInput(TextInputHint hint) { IsTextInputActive = true; }
		public void EndTextInput() { IsTextInputActive = false; }

		public void Present()
		{
			if (_presented++ == 0)
				Output.WriteLine("window: \"" + Title + "\" " + Size.X + "x" + Size.Y + (Fullscreen ? " fullscreen" : "") + (PointerCursor == PointerCursor.None ? ", no pointer cursor" : ""));
			var app = Application.Current;
			Output.WriteLine("frame " + app.FrameIndex + " t=" + app.FrameTime.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "s draw calls: " + DrawLog.Frame.Count);
			if (IsClosed) Output.WriteLine("window closed after " + _presented + " frames");
		}

		/** Closes the window; the frame in progress is still presented. */
		public void Close() { IsClosed = true; }

		public void RaiseKeyDown(Key key)
		{
			if (KeyDown != null) KeyDown(this, new KeyEventArgs(key));
			Uno.Scenes.Input.SendKeyDown(key);
		}

		public void RaiseTextInput(string text) { Uno.Scenes.Input.SendTextInput(text); }
		public void RaisePointerDown(Float2 point, int index = 0) { Uno.Scenes.Input.SendPointer(0, point, index); }
		public void RaisePointerMove(Float2 point, int index = 0) { Uno.Scenes.Input.SendPointer(1, point, index); }
		public void RaisePointerUp(Float2 point, int index = 0) { Uno.Scenes.Input.SendPointer(2, point, index); }
	}
}

namespace Experimental.Audio
{
	public class Channel
	{
		public double Position { get; set; }
		public bool IsPlaying { get; private set; }
		public bool IsLooping { get; internal set; }
		public void Play() { IsPlaying = true; }
		public void Pause() { IsPlaying = false; }
	}

	public class Sound
	{
		public readonly Uno.BundleFile File;
		public Sound(Uno.BundleFile file) { File = file; }
		public Channel PlayLoop()
		{
			var channel = new Channel { IsLooping = true };
			channel.Play();
			return channel;
		}
	}
}
