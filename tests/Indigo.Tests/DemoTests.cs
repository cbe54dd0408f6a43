/*
 * Exercises the demo scene headlessly. Each test builds a fresh application through Frames,
 * optionally overwrites timeline track fields with chosen keys, runs frames, then checks window
 * state, node properties or the sequence of program ids recorded in DrawLog. Keys and Hold replace
 * fields of an existing scene, so they run after the scene is built and before the frames they
 * should affect. Component tests construct controllers and switchers directly and call Update,
 * Draw or Traverse on them without a scene.
 */
using System.Linq;
using Experimental.Audio;
using Lorsara.WowFactory;
using Uno;
using Uno.Platform;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;
using Untitled;
using Xunit;

namespace Indigo.Tests
{
	/** Jobs 1 to 9: the demo as the start joins it, with the timeline given its own keys where a job needs values. */
	public class DemoTests
	{
		/// <summary>
		/// The default duration of 100 keeps the timeline from reaching its end during a test; the
		/// blank-timeline test below shows that without it the window closes after the first frame.
		/// </summary>
		static Scene1 NewScene(double duration = 100)
		{
			Frames.NewApplication();
			var scene = new Scene1();
			scene.uxid0.Duration = duration;
			return scene;
		}

		/** Keys for track n of uxid0: the value at each time, by the given easing. */
		static void Keys(Scene1 scene, int n, double[] times, float[] values, int easing = 0)
		{
			// Every key gets the same value on both sides and zero tangents, so the track passes
			// exactly through each value and the easing alone decides the shape between keys.
			Frames.Set(scene, "uxid0_anim_" + n + "_time", times);
			Frames.Set(scene, "uxid0_anim_" + n + "_left", values);
			Frames.Set(scene, "uxid0_anim_" + n + "_right", values);
			// One easing entry per key, all equal to the given easing.
			Frames.Set(scene, "uxid0_anim_" + n + "_easing", times.Select(t => easing).ToArray());
			Frames.Set(scene, "uxid0_anim_" + n + "_leftTangents", new float[times.Length]);
			Frames.Set(scene, "uxid0_anim_" + n + "_rightTangents", new float[times.Length]);
		}

		/// <summary>
		/// A single key at time 0 makes the track constant, whatever the current time.
		/// </summary>
		static void Hold(Scene1 scene, int n, float value) { Keys(scene, n, new[] { 0.0 }, new[] { value }); }

		[Fact]
		public void Playback_sets_up_the_window_plays_the_music_with_the_animation_and_closes_at_its_end()
		{
			var output = Frames.NewApplication();
			var scene = new Scene1();
			// With 0.04 s of timeline the test expects the end to arrive within a few frames; the
			// loop below allows at most ten more frames.
			scene.uxid0.Duration = 0.04;
			var window = Application.Current.Window;
			Assert.Equal(new object[] { "Indigo", true, 1920, 1080, PointerCursor.None },
				new object[] { window.Title, window.Fullscreen, window.Size.X, window.Size.Y, window.PointerCursor });

			var channel = Frames.Get<Channel>(scene.MusicPlayer1, "_chan");
			Assert.True(channel.IsLooping);
			Assert.False(channel.IsPlaying);
			// Moved away from 0 before the first frame so the next assertion shows that playback
			// restarted the channel from the start.
			channel.Position = 12;

			Frames.Run(scene);
			Assert.True(channel.IsPlaying);
			Assert.Equal(0.0, channel.Position);
			for (int i = 0; i < 10 && !window.IsClosed; i++) Frames.Run(scene);

			Assert.True(window.IsClosed);
			Assert.Equal(0.04, scene.uxid0.CurrentTime);
			// Only the last line of the captured window output is checked.
			Assert.EndsWith("window closed after 4 frames", output.ToString().Trim());
		}

		[Fact]
		public void The_blank_timeline_ends_at_time_zero_so_the_demo_closes_after_its_first_frame()
		{
			Frames.NewApplication();
			var scene = new Scene1();
			Frames.Run(scene);
			Assert.True(Application.Current.Window.IsClosed);
		}

		[Fact]
		public void Escape_and_only_Escape_closes_the_window()
		{
			var scene = NewScene();
			var window = Application.Current.Window;
			window.RaiseKeyDown(Key.Space);
			Assert.False(window.IsClosed);
			window.RaiseKeyDown(Key.Escape);
			Assert.True(window.IsClosed);
		}

		[Fact]
		public void Timeline_samples_its_tracks_at_the_current_time_into_the_nodes()
		{
			var scene = NewScene();
			// Worked example, assuming the test's expected clock of 0.5 s after 31 frames: track 0
			// runs linearly from 0 to 60 over one second, giving 30 at 0.5; track 3 reaches its
			// last key, 7, at 0.25, so it holds 7 at 0.5.
			Keys(scene, 0, new[] { 0.0, 1.0 }, new[] { 0.0f, 60.0f });
			Keys(scene, 3, new[] { 0.0, 0.25 }, new[] { 2.0f, 7.0f }, 1);
			for (int i = 0; i < 31; i++) Frames.Run(scene);

			Assert.Equal(0.5, scene.uxid0.CurrentTime, 6);
			Assert.Equal(30.0f, scene.Transform10.Position.Y, 3);
			Assert.Equal(7.0f, scene.PointLight2PointLight.Multiplier);
		}

		[Fact]
		public void Greetings_follow_the_group_index_into_the_four_text_blocks_and_are_drawn()
		{
			var scene = NewScene();
			// Three tracks held constant; two frames are run so the values set in the first frame
			// are visible when the second draws.
			Hold(scene, 30, 4);
			Hold(scene, 26, 0.5f);
			Hold(scene, 29, 1);
			Frames.Run(scene);
			Frames.Run(scene);

			Assert.Equal(new[] { "88", "Hæ", "Gammel Opland", "af 1891" },
				new[] { scene.AtomNumber.Text, scene.ChemicalSymbol.Text, scene.Name.Text, scene.Density.Text });
			Assert.Equal(new Float4(0.5f, 0, 0, 1), scene.Name.ForegroundColor);
			// Program 12 is expected once for each of the four text blocks.
			Assert.Equal(4, Frames.Programs().Count(p => p == 12));
			// The density block must sit below the name block in layout.
			Assert.True(scene.Density.ActualPosition.Y > scene.Name.ActualPosition.Y);
		}

		[Fact]
		public void Group_index_is_clamped_to_the_table_and_Extra_replaces_the_density()
		{
			var groups = new GroupController();
			// Out-of-range indexes select the first entry for negative values and the entry named
			// The Gathering for large ones.
			groups.Index = -3;
			Assert.Equal(new[] { "Ephidrena", "Ep", "112", "13.37" }, new[] { groups.Name, groups.Short, groups.Number, groups.Density });
			groups.Index = 99;
			Assert.Equal("The Gathering", groups.Name);
			// A fractional index that lands on the row with an Extra value shows that value
			// instead of the density.
			groups.Index = 17.9f;
			Assert.Equal("Association", groups.Density);
		}

		[Fact]
		public void Cameras_spin_around_the_origin_and_the_scene_draws_through_the_chosen_camera()
		{
			var scene = NewScene();
			Hold(scene, 17, 1);
			Hold(scene, 18, 0.5f);
			scene.CameraControl1.Speed = 2;
			scene.CameraControl1.Radius = 100;
			scene.CameraControl1.Height = 50;
			Frames.Run(scene);
			Frames.Run(scene);

			// The test expects the camera at angle 1 radian on a circle of radius 100 at height
			// 50.
			var t = scene.Frustum1.Transform;
			Assert.Equal(Math.Sin(1.0f) * 100, t.Position.X, 3);
			Assert.Equal(Math.Cos(1.0f) * 100, t.Position.Y, 3);
			Assert.Equal(50, t.Position.Z, 3);
			var forward = Vector.TransformNormal(new Float3(0, 0, -1), t.Absolute);
			var toOrigin = new Float3(0) - t.Position;
			// The camera looks down its local -Z axis, so a dot product of 1 between that axis and
			// the unit vector to the origin means it faces the origin exactly.
			Assert.Equal(1, Dot(forward, toOrigin) / Vector.Length(toOrigin), 3);
			Assert.Same(scene.Frustum1, scene.Camera);
		}

		static float Dot(Float3 a, Float3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

		[Fact]
		public void Camera_index_is_clamped_the_spinner_orbits_its_target_and_shake_moves_the_camera()
		{
			Frames.NewApplication();
			var control = new CameraControl();
			var first = new Entity(); first.Components.Add(new Transform());
			var second = new Entity(); second.Components.Add(new Transform());
			control.Cameras.Add(first);
			control.Cameras.Add(second);
			// Camera indexes past either end clamp to the last or first camera.
			control.CameraIndex = 5;
			Assert.Same(second, control.Camera);
			control.CameraIndex = -2;
			Assert.Same(first, control.Camera);

			var target = new Entity(); target.Components.Add(new Transform { Position = new Float3(10, 0, 0) });
			// The target field is set through reflection; the spinner places the camera at (0, 5,
			// 0) facing the target.
			Frames.Set(control, "_Target", target);
			control.EnableSpinner = 1;
			control.Radius = 5;
			control.Update();
			var forward = Vector.TransformNormal(new Float3(0, 0, -1), first.Transform.Absolute);
			var toTarget = target.Transform.Position - first.Transform.Position;
			Assert.Equal(new Float3(0, 5, 0), first.Transform.Position);
			Assert.Equal(1, Dot(forward, toTarget) / Vector.Length(toTarget), 3);

			// Two frames are begun so that the following updates run with the application's frame
			// clock advanced.
			Application.Current.BeginFrame();
			Application.Current.BeginFrame();
			control.EnableSpinner = 0;
			Frames.Set(control, "_ShakeAmount", 1.0f);
			var before = first.Transform.Position;
			control.Update();
			// A shake amount with no shake speed leaves the camera where it was; only a nonzero
			// speed moves it.
			Assert.Equal(before, first.Transform.Position);
			Frames.Set(control, "_ShakeSpeed", 0.5f);
			control.Update();
			Assert.NotEqual(before, first.Transform.Position);
		}

		[Fact]
		public void Node_switching_draws_only_the_current_node_clamped()
		{
			var scene = NewScene();
			// Track 37 picks the node; 9 is past the last node and is expected to clamp to it.
			Hold(scene, 37, 1);
			Frames.Run(scene);
			Assert.Contains(75, Frames.Programs());
			Assert.DoesNotContain(80, Frames.Programs());

			Hold(scene, 37, 9);
			Frames.Run(scene);
			Assert.Contains(81, Frames.Programs());
			Assert.DoesNotContain(75, Frames.Programs());
		}

		[Fact]
		public void An_empty_node_switcher_does_nothing_and_a_full_one_routes_only_to_its_current_node()
		{
			var empty = new NewNodeSwitcher();
			empty.Update();
			empty.Draw();
			// Every call on an empty switcher must return without throwing.
			empty.HitTest(new HitTestArgs(new Float2(0), r => { }));
			empty.RaiseEvent(new SceneEventArgs(empty));
			Assert.Null(empty.CurrentNode);
			Assert.False(empty.Traverse(n => false));

			var switcher = new NewNodeSwitcher();
			var a = new Entity(); var b = new Entity();
			switcher.Nodes.Add(a);
			switcher.Nodes.Add(b);
			switcher.CurrentNodeIndex = 1;
			// Traverse visits only the current node, so a predicate matching a non-current node
			// returns false.
			Assert.True(switcher.Traverse(n => n == b));
			Assert.False(switcher.Traverse(n => n == a));
		}

		/** Draws the demo's first WowFactory (a spot light and the squid and box) through the scene's camera. */
		static int[] DrawFirstFactory(Scene1 scene)
		{
			Frames.Run(scene);
			// Keeps the programs drawn before the first draw with program 73.
			return Frames.Programs().TakeWhile(p => p != 73).ToArray();
		}

		[Fact]
		public void Deferred_rendering_draws_gbuffer_ao_lights_and_blit_and_releases_its_framebuffers()
		{
			var scene = NewScene();
			Hold(scene, 37, 1);
			Assert.Equal(new[] { 75, 76, 96, 97, 97, 65, 98 }, DrawFirstFactory(scene));
			Assert.Contains(DrawLog.Frame, d => d.Program == 75 && d.Pass is DiffuseShininessPass);
			Assert.Contains(DrawLog.Frame, d => d.Program == 76 && d.Pass is NormalDepthPass);

			Hold(scene, 3, 1);
			scene.WowFactory2.DOFEnabled = true;
			scene.WowFactory2.DOFPasses = 3;
			scene.WowFactory2.GEnabled = true;
			// Locked framebuffer count before the frame; equal afterwards means every framebuffer
			// taken during the extra passes was returned to the pool.
			var locked = FramebufferPool.LockedCount;
			Assert.Equal(new[] { 75, 76, 96, 97, 97, 65, 61, 64, 66, 66, 66, 67, 67, 67, 67, 98, 69, 69, 69, 69, 69, 69, 68 }, DrawFirstFactory(scene));
			Assert.Equal(locked, FramebufferPool.LockedCount);
		}

		[Fact]
		public void Light_rendering_follows_shadow_casting_and_the_switches()
		{
			var scene = NewScene();
			var spot = scene.SpotLight1SpotLight;
			Assert.Contains(62, DrawFirstFactory(scene));

			// Shadow casting swaps program 62 for 60; turning LShadows off or setting the light's
			// multiplier to 0 removes 60 again.
			spot.CastShadow = true;
			var frame = DrawFirstFactory(scene);
			Assert.Contains(60, frame);
			Assert.DoesNotContain(62, frame);

			scene.WowFactory1.LShadows = false;
			Assert.DoesNotContain(60, DrawFirstFactory(scene));

			spot.Multiplier = 0;
			scene.WowFactory1.LShadows = true;
			Assert.DoesNotContain(60, DrawFirstFactory(scene));

			var environment = new Entity();
			environment.Components.Add(new Transform());
			environment.Components.Add(new EnvironmentLight { Color = new Float3(1, 0.5f, 0), Multiplier = 2 });
			scene.WowFactory1.Children.Add(environment);
			Assert.Contains(63, DrawFirstFactory(scene));
			var renderer = Frames.Get<EnvironmentLightRenderer>(scene.WowFactory1, "_envRenderer");
			// Worked example: colour (1, 0.5, 0) times multiplier 2 gives the (2, 1, 0) expected
			// at input 4 of the renderer's draw call.
			Assert.Equal(new Float3(2, 1, 0), Frames.Get<GLDrawCall>(renderer, "_draw_b8d117e9").Inputs[4]);

			spot.Multiplier = 1;
			scene.WowFactory1.LEnabled = false;
			scene.WowFactory1.AOEnabled = false;
			scene.WowFactory1.BBEnabled = false;
			// With lighting, ambient occlusion and BB off, only programs 65 and 98 remain.
			Assert.Equal(new[] { 65, 98 }, DrawFirstFactory(scene));
		}

		[Fact]
		public void A_disabled_factory_or_a_depth_pass_just_draws_the_children()
		{
			var scene = NewScene();
			Hold(scene, 37, 1);
			scene.WowFactory2.Enabled = false;
			Assert.Equal(new[] { 79 }, DrawFirstFactory(scene));

			scene.WowFactory2.Enabled = true;
			// Pass and camera are pushed for a manual draw and popped in reverse order; the log is
			// cleared so only this draw is checked.
			Context.PushPass(new Lorsara.WowFactory.DepthPass());
			Context.PushCamera(scene.Frustum1);
			DrawLog.Frame.Clear();
			scene.WowFactory2.Draw();
			Context.PopCamera();
			Context.PopPass();
			Assert.Equal(new[] { 77 }, Frames.Programs());
		}

		[Fact]
		public void Postprocessing_distorts_when_enabled_and_overlays_image_colour_scanlines_and_vignette()
		{
			var scene = NewScene();
			Frames.Run(scene);
			// Without postprocessing only 73 and 74 appear at the end; 70 is absent.
			Assert.Equal(new[] { 73, 74 }, Frames.Programs().SkipWhile(p => p != 73).Take(2));
			Assert.DoesNotContain(70, Frames.Programs());

			scene.Postproc1.postProc = 1;
			Hold(scene, 11, 0.5f);
			Hold(scene, 12, 7);
			Hold(scene, 10, 1);
			var locked = FramebufferPool.LockedCount;
			Frames.Run(scene);
			var post = Frames.Programs().SkipWhile(p => p != 70).Take(5).ToArray();
			Assert.Equal(new[] { 70, 71, 72, 73, 74 }, post);
			Assert.Equal(1.0f, Frames.Get<float>(scene.Postproc1, "index"));
			// Postprocessing must return its framebuffers to the pool by the end of the frame.
			Assert.Equal(locked, FramebufferPool.LockedCount);
			var distort = DrawLog.Frame.First(d => d.Program == 70);
			// The distortion draw writes to the window's backbuffer while the scene itself draws
			// offscreen.
			Assert.Same(Application.Current.Window.Backbuffer, distort.RenderTarget);
			Assert.NotSame(Application.Current.Window.Backbuffer, DrawLog.Frame.First(d => d.Program == 96).RenderTarget);
		}

		[Fact]
		public void Geometry_batches_hold_as_many_cubes_as_fit_and_draw_by_pass()
		{
			var tunnel = new TunnelBatch();
			// Worked example: 65535 / 24 = 2730 cubes of 24 vertices each, 65520 vertices in one
			// batch.
			var cubes = 65535 / 24;
			Assert.Equal(cubes, Frames.Get<int>(tunnel, "cubeCount"));
			Assert.Equal(cubes * 24, Frames.Get<Uno.Scenes.Batching.Batch>(tunnel, "SingleBatch").VertexCount);
			Assert.Equal(cubes, Frames.Get<int>(new ModelBatch.ModelBatcher(), "poleCount"));

			var scene = NewScene();
			Hold(scene, 37, 3);
			Frames.Run(scene);
			var programs = Frames.Programs();
			Assert.Equal(9 * 3, programs.Count(p => p == 81 || p == 86 || p == 91));
			Assert.Equal(9 * 3, programs.Count(p => p == 82 || p == 87 || p == 92));

			Hold(scene, 37, 2);
			scene.GlowBatch1.CubeScale = 2;
			Frames.Run(scene);
			Assert.Equal(2, Frames.Programs().Count(p => p == 80));
			// Each cube draws 36 indices, so 2730 cubes give 98280.
			Assert.Equal(cubes * 36, DrawLog.Frame.First(d => d.Program == 80).Count);
			Assert.Equal(2f, Frames.Get<GLDrawCall>(scene.GlowBatch1, "_draw_102d647e").Inputs[4]);
		}

		[Fact]
		public void Batches_pick_the_draw_call_of_the_engine_passes()
		{
			var scene = NewScene();
			Frames.Run(scene);
			foreach (var pass in new Pass[] { new Uno.Scenes.DepthPass(), new DefaultPass(), new Lorsara.WowFactory.DepthPass(), new EmissivePass() })
			{
				Context.PushPass(pass);
				Context.PushCamera(scene.Frustum1);
				DrawLog.Frame.Clear();
				scene.TunnelBatch1.Draw();
				scene.ModelBatcher1.Draw();
				Context.PopCamera();
				Context.PopPass();
				var expected = pass is EmissivePass ? new int[0] : pass is Lorsara.WowFactory.DepthPass ? new[] { 77, 83, 88, 93 } : pass is DefaultPass ? new[] { 79, 85, 90, 95 } : new[] { 78, 84, 89, 94 };
				Assert.Equal(expected, Frames.Programs());
				// Every batch draw covers all cubes, and only the engine's own depth pass draws
				// without writing colour.
				Assert.All(DrawLog.Frame, d => Assert.Equal(new object[] { 65535 / 24 * 36, !(pass is Uno.Scenes.DepthPass) }, new object[] { d.Count, d.WritesColor }));
			}
		}

		[Fact]
		public void Scene_entities_draw_their_meshes_with_materials_and_are_lit_by_point_lights()
		{
			var scene = NewScene();
			Hold(scene, 37, 3);
			Hold(scene, 57, 50);
			Hold(scene, 60, 1);
			Frames.Run(scene);
			var frame = DrawLog.Frame;
			Assert.Equal(2, frame.Count(d => d.Program == 13 && d.Count == 36));
			// The program 61 draw is expected to use as many indices as a 32 by 32 sphere.
			Assert.Equal(Uno.Content.Models.MeshGenerator.CreateSphere(new Float3(0), 1, 32, 32).IndexCount, frame.First(d => d.Program == 61).Count);
			Assert.Equal(50, scene.PointLight1PointLight.Range);
		}
	}
}
