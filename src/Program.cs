namespace Untitled
{
	/** The start: the engine host's part. Runs the type initializers, creates the demo and runs frames until the window closes. */
	static class Program
	{
		static void Main()
		{
			Uno.Drawing.ImageRectangle._TypeInit();
			Uno.Drawing.Scale9Rectangle._TypeInit();
			Uno.Drawing.RoundedRectangle._TypeInit();
			Scene1._TypeInit();

			var scene = new Scene1();
			var app = Uno.Application.Current;
			while (!app.Window.IsClosed)
			{
				app.BeginFrame();
				scene.Update();
				scene.Draw();
				app.Window.Present();
			}
		}
	}
}
