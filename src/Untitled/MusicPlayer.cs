/*
 * Sets up the window and a looping sound, and ties playback to an Animation. The sound starts
 * paused. When the animation starts, the sound jumps to the animation's current time and plays.
 * The window closes when the animation stops or when Escape is pressed.
 */
using Uno;
using Uno.Scenes;

using Uno.Platform;
using Uno.Graphics;
using Experimental.Audio;

namespace Untitled
{
    public class MusicPlayer : Node
    {
      Animation _animation;
      public Animation Animation { set {
        _animation = value; 
              _animation.Started += AnimationStarted;
              _animation.Stopped += AnimationStopped;
      } }

      Sound _sound;
      Channel _chan;

      /// <summary>
      /// Registered on the window in the constructor; any other key is ignored.
      /// </summary>
      private void ExitOnEsc(object sender, KeyEventArgs e)
      {
          if (e.Key == Key.Escape)
              Uno.Application.Current.Window.Close();
      }

      void AnimationStarted()
      {
          // Seeking before Play keeps the audio in step even when the animation starts from a
          // non-zero time.
          _chan.Position = _animation.CurrentTime;
          _chan.Play();
      }

      void AnimationStopped()
      {
          Uno.Application.Current.Window.Close();
      }

      public MusicPlayer()
      {
          Uno.Application.Current.Window.Title = "Indigo";
          Uno.Application.Current.Window.Fullscreen = true;
          Uno.Application.Current.Window.Size = new Int2(1920, 1080);
          Uno.Application.Current.Window.KeyDown += ExitOnEsc;
          Uno.Application.Current.Window.PointerCursor = PointerCursor.None;

          _sound = new Sound(Uno.Runtime.Implementation.Internal.BundleRegistry.Get(9) as BundleFile);

          // PlayLoop returns the channel that AnimationStarted later seeks and resumes; pausing it
          // at once keeps it silent until then.
          _chan = _sound.PlayLoop();
          _chan.Pause();
      }
    }
}
