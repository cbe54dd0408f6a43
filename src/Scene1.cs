/*
 * Drives this scene's animated properties and copies bound values into it on each update.
 * Update_uxid0 samples 73 keyframe curves, numbered 0 to 72, through AnimationHelpers.Sample at
 * one shared uxid0.CurrentTime. Each curve feeds exactly one scalar component. The results are
 * written into transforms, lights, a material, a camera controller and several effect objects held
 * in fields of this class. OnUpdate copies the camera from CameraControl1, and the data and colour
 * from GroupController1, into the scene and into the AtomNumber, ChemicalSymbol, Name and Density
 * fields, then calls base.OnUpdate. _TypeInit registers two models taken from BundleRegistry with
 * PreloadedResources and keeps the returned references in static fields.
 */
using Uno;
using Uno.Collections;
using Uno.Content;
using Uno.Content.Models;
using Uno.Graphics;
using Uno.Scenes.Designer;
using Uno.Scenes;
namespace Untitled {
public partial class Scene1: Uno.Scenes.Scene
{
    /// <summary>
    /// Every statement samples at the same uxid0.CurrentTime, so all outputs describe one instant
    /// and stay in step within a call. Curve N is defined by six fields: uxid0_anim_N_time, _left,
    /// _right, _easing, _leftTangents and _rightTangents. Adding a curve means adding all six and
    /// one Sample call. The statements do not depend on each other's results, so their order only
    /// matters where a target is read back before being written.
    /// </summary>
    void Update_uxid0()
    {
        // Curve 0 animates only the Y axis of Transform10.Position.
        Uno.Float px_0 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_0_time, this.uxid0_anim_0_left, this.uxid0_anim_0_right, this.uxid0_anim_0_easing, this.uxid0_anim_0_leftTangents, this.uxid0_anim_0_rightTangents, this.uxid0.CurrentTime);
        // X and Z are read back from the current position and written unchanged, so values set
        // elsewhere for those two axes survive every call. Building the whole vector from curves
        // here would overwrite them.
        var now = this.Transform10.Position;
        this.Transform10.Position = new Uno.Float3(now.X, px_0, now.Z);
        // Curves 1 and 2 become the first two colour channels of PointLight2PointLight.
        Uno.Float px_39 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_1_time, this.uxid0_anim_1_left, this.uxid0_anim_1_right, this.uxid0_anim_1_easing, this.uxid0_anim_1_leftTangents, this.uxid0_anim_1_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_40 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_2_time, this.uxid0_anim_2_left, this.uxid0_anim_2_right, this.uxid0_anim_2_easing, this.uxid0_anim_2_leftTangents, this.uxid0_anim_2_rightTangents, this.uxid0.CurrentTime);
        // The third channel is read back and kept, the same read-modify-write pattern as
        // Transform10. Only the first two channels follow the animation.
        var now_0 = this.PointLight2PointLight.Color;
        this.PointLight2PointLight.Color = new Uno.Float3(px_39, px_40, now_0.Z);
        // Curve 3 is written straight into the light's Multiplier with no clamping in this method,
        // so keyframe values outside any expected range pass through as they are.
        this.PointLight2PointLight.Multiplier = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_3_time, this.uxid0_anim_3_left, this.uxid0_anim_3_right, this.uxid0_anim_3_easing, this.uxid0_anim_3_leftTangents, this.uxid0_anim_3_rightTangents, this.uxid0.CurrentTime);
        // Curves 4, 5 and 6 map one to one onto SinAmp, SinFreq and SinNoise of Postproc1.
        this.Postproc1.SinAmp = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_4_time, this.uxid0_anim_4_left, this.uxid0_anim_4_right, this.uxid0_anim_4_easing, this.uxid0_anim_4_leftTangents, this.uxid0_anim_4_rightTangents, this.uxid0.CurrentTime);
        this.Postproc1.SinFreq = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_5_time, this.uxid0_anim_5_left, this.uxid0_anim_5_right, this.uxid0_anim_5_easing, this.uxid0_anim_5_leftTangents, this.uxid0_anim_5_rightTangents, this.uxid0.CurrentTime);
        this.Postproc1.SinNoise = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_6_time, this.uxid0_anim_6_left, this.uxid0_anim_6_right, this.uxid0_anim_6_easing, this.uxid0_anim_6_leftTangents, this.uxid0_anim_6_rightTangents, this.uxid0.CurrentTime);
        // OverlayColor is assembled from two Float2 halves. Curves 7 and 8 become X and Y, and
        // curves 9 and 10 become Z and W, through the Float4 constructor that takes two Float2
        // values below.
        Uno.Float2 n_37 = new Uno.Float2(global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_7_time, this.uxid0_anim_7_left, this.uxid0_anim_7_right, this.uxid0_anim_7_easing, this.uxid0_anim_7_leftTangents, this.uxid0_anim_7_rightTangents, this.uxid0.CurrentTime), global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_8_time, this.uxid0_anim_8_left, this.uxid0_anim_8_right, this.uxid0_anim_8_easing, this.uxid0_anim_8_leftTangents, this.uxid0_anim_8_rightTangents, this.uxid0.CurrentTime));
        Uno.Float2 n_38 = new Uno.Float2(global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_9_time, this.uxid0_anim_9_left, this.uxid0_anim_9_right, this.uxid0_anim_9_easing, this.uxid0_anim_9_leftTangents, this.uxid0_anim_9_rightTangents, this.uxid0.CurrentTime), global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_10_time, this.uxid0_anim_10_left, this.uxid0_anim_10_right, this.uxid0_anim_10_easing, this.uxid0_anim_10_leftTangents, this.uxid0_anim_10_rightTangents, this.uxid0.CurrentTime));
        this.Postproc1.OverlayColor = new Uno.Float4(n_37, n_38);
        // Curve 11 sets Postproc1.Alpha directly, with no clamping here.
        this.Postproc1.Alpha = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_11_time, this.uxid0_anim_11_left, this.uxid0_anim_11_right, this.uxid0_anim_11_easing, this.uxid0_anim_11_leftTangents, this.uxid0_anim_11_rightTangents, this.uxid0.CurrentTime);
        // Sample's result goes straight into Index with no rounding or range check in this method.
        // The same holds for CameraIndex, EnableSpinner and CurrentNodeIndex further down.
        this.Postproc1.Index = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_12_time, this.uxid0_anim_12_left, this.uxid0_anim_12_right, this.uxid0_anim_12_easing, this.uxid0_anim_12_leftTangents, this.uxid0_anim_12_rightTangents, this.uxid0.CurrentTime);
        // Curves 13, 14 and 15 give the X, Y and Z channels of WowFactory2.AOColor, which is
        // replaced in full rather than read back.
        Uno.Float px_41 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_13_time, this.uxid0_anim_13_left, this.uxid0_anim_13_right, this.uxid0_anim_13_easing, this.uxid0_anim_13_leftTangents, this.uxid0_anim_13_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_42 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_14_time, this.uxid0_anim_14_left, this.uxid0_anim_14_right, this.uxid0_anim_14_easing, this.uxid0_anim_14_leftTangents, this.uxid0_anim_14_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_43 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_15_time, this.uxid0_anim_15_left, this.uxid0_anim_15_right, this.uxid0_anim_15_easing, this.uxid0_anim_15_leftTangents, this.uxid0_anim_15_rightTangents, this.uxid0.CurrentTime);
        this.WowFactory2.AOColor = new Uno.Float3(px_41, px_42, px_43);
        // Curve 16 drives CameraIndex. OnUpdate later copies CameraControl1.Camera into the
        // scene's Camera.
        this.CameraControl1.CameraIndex = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_16_time, this.uxid0_anim_16_left, this.uxid0_anim_16_right, this.uxid0_anim_16_easing, this.uxid0_anim_16_leftTangents, this.uxid0_anim_16_rightTangents, this.uxid0.CurrentTime);
        // Curves 17 and 18 set EnableSpinner and GameTime on every call, replacing whatever values
        // CameraControl1 held before.
        this.CameraControl1.EnableSpinner = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_17_time, this.uxid0_anim_17_left, this.uxid0_anim_17_right, this.uxid0_anim_17_easing, this.uxid0_anim_17_leftTangents, this.uxid0_anim_17_rightTangents, this.uxid0.CurrentTime);
        this.CameraControl1.GameTime = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_18_time, this.uxid0_anim_18_left, this.uxid0_anim_18_right, this.uxid0_anim_18_easing, this.uxid0_anim_18_leftTangents, this.uxid0_anim_18_rightTangents, this.uxid0.CurrentTime);
        // Curves 19 to 21 form GreetBrush1.StartColor as X, Y, Z. Curves 22 to 24 form its
        // EndColor the same way, and curve 25 sets its Alpha.
        Uno.Float3 n_39 = new Uno.Float3(global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_19_time, this.uxid0_anim_19_left, this.uxid0_anim_19_right, this.uxid0_anim_19_easing, this.uxid0_anim_19_leftTangents, this.uxid0_anim_19_rightTangents, this.uxid0.CurrentTime), global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_20_time, this.uxid0_anim_20_left, this.uxid0_anim_20_right, this.uxid0_anim_20_easing, this.uxid0_anim_20_leftTangents, this.uxid0_anim_20_rightTangents, this.uxid0.CurrentTime), global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_21_time, this.uxid0_anim_21_left, this.uxid0_anim_21_right, this.uxid0_anim_21_easing, this.uxid0_anim_21_leftTangents, this.uxid0_anim_21_rightTangents, this.uxid0.CurrentTime));
        this.GreetBrush1.StartColor = n_39;
        Uno.Float3 n_40 = new Uno.Float3(global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_22_time, this.uxid0_anim_22_left, this.uxid0_anim_22_right, this.uxid0_anim_22_easing, this.uxid0_anim_22_leftTangents, this.uxid0_anim_22_rightTangents, this.uxid0.CurrentTime), global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_23_time, this.uxid0_anim_23_left, this.uxid0_anim_23_right, this.uxid0_anim_23_easing, this.uxid0_anim_23_leftTangents, this.uxid0_anim_23_rightTangents, this.uxid0.CurrentTime), global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_24_time, this.uxid0_anim_24_left, this.uxid0_anim_24_right, this.uxid0_anim_24_easing, this.uxid0_anim_24_leftTangents, this.uxid0_anim_24_rightTangents, this.uxid0.CurrentTime));
        this.GreetBrush1.EndColor = n_40;
        this.GreetBrush1.Alpha = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_25_time, this.uxid0_anim_25_left, this.uxid0_anim_25_right, this.uxid0_anim_25_easing, this.uxid0_anim_25_leftTangents, this.uxid0_anim_25_rightTangents, this.uxid0.CurrentTime);
        // Curves 26 to 29 make the four channels of GroupController1.Color. OnUpdate copies this
        // value into the FuckbarColorFaen property of four fields, so animating it recolours all
        // four together.
        Uno.Float px_44 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_26_time, this.uxid0_anim_26_left, this.uxid0_anim_26_right, this.uxid0_anim_26_easing, this.uxid0_anim_26_leftTangents, this.uxid0_anim_26_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_45 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_27_time, this.uxid0_anim_27_left, this.uxid0_anim_27_right, this.uxid0_anim_27_easing, this.uxid0_anim_27_leftTangents, this.uxid0_anim_27_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_46 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_28_time, this.uxid0_anim_28_left, this.uxid0_anim_28_right, this.uxid0_anim_28_easing, this.uxid0_anim_28_leftTangents, this.uxid0_anim_28_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_47 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_29_time, this.uxid0_anim_29_left, this.uxid0_anim_29_right, this.uxid0_anim_29_easing, this.uxid0_anim_29_leftTangents, this.uxid0_anim_29_rightTangents, this.uxid0.CurrentTime);
        this.GroupController1.Color = new Uno.Float4(px_44, px_45, px_46, px_47);
        // Curve 30 drives GroupController1.Index. The Number, Short, Name and Density values that
        // OnUpdate reads from GroupController1 are not set anywhere in this method.
        this.GroupController1.Index = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_30_time, this.uxid0_anim_30_left, this.uxid0_anim_30_right, this.uxid0_anim_30_easing, this.uxid0_anim_30_leftTangents, this.uxid0_anim_30_rightTangents, this.uxid0.CurrentTime);
        // Curves 31 to 36 map one to one, in order, onto TunnelBatch1's Freq, Amp, Const1, Const2,
        // Const3 and Const4.
        this.TunnelBatch1.Freq = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_31_time, this.uxid0_anim_31_left, this.uxid0_anim_31_right, this.uxid0_anim_31_easing, this.uxid0_anim_31_leftTangents, this.uxid0_anim_31_rightTangents, this.uxid0.CurrentTime);
        this.TunnelBatch1.Amp = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_32_time, this.uxid0_anim_32_left, this.uxid0_anim_32_right, this.uxid0_anim_32_easing, this.uxid0_anim_32_leftTangents, this.uxid0_anim_32_rightTangents, this.uxid0.CurrentTime);
        this.TunnelBatch1.Const1 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_33_time, this.uxid0_anim_33_left, this.uxid0_anim_33_right, this.uxid0_anim_33_easing, this.uxid0_anim_33_leftTangents, this.uxid0_anim_33_rightTangents, this.uxid0.CurrentTime);
        this.TunnelBatch1.Const2 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_34_time, this.uxid0_anim_34_left, this.uxid0_anim_34_right, this.uxid0_anim_34_easing, this.uxid0_anim_34_leftTangents, this.uxid0_anim_34_rightTangents, this.uxid0.CurrentTime);
        this.TunnelBatch1.Const3 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_35_time, this.uxid0_anim_35_left, this.uxid0_anim_35_right, this.uxid0_anim_35_easing, this.uxid0_anim_35_leftTangents, this.uxid0_anim_35_rightTangents, this.uxid0.CurrentTime);
        this.TunnelBatch1.Const4 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_36_time, this.uxid0_anim_36_left, this.uxid0_anim_36_right, this.uxid0_anim_36_easing, this.uxid0_anim_36_leftTangents, this.uxid0_anim_36_rightTangents, this.uxid0.CurrentTime);
        // Curve 37 sets NewNodeSwitcher1.CurrentNodeIndex, assigned as sampled like the other
        // index properties.
        this.NewNodeSwitcher1.CurrentNodeIndex = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_37_time, this.uxid0_anim_37_left, this.uxid0_anim_37_right, this.uxid0_anim_37_easing, this.uxid0_anim_37_leftTangents, this.uxid0_anim_37_rightTangents, this.uxid0.CurrentTime);
        // Curves 38 to 40 give GlowBatch1.GlowColor as X, Y, Z, and curves 41 to 43 give its
        // NoColor the same way.
        Uno.Float px_48 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_38_time, this.uxid0_anim_38_left, this.uxid0_anim_38_right, this.uxid0_anim_38_easing, this.uxid0_anim_38_leftTangents, this.uxid0_anim_38_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_49 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_39_time, this.uxid0_anim_39_left, this.uxid0_anim_39_right, this.uxid0_anim_39_easing, this.uxid0_anim_39_leftTangents, this.uxid0_anim_39_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_50 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_40_time, this.uxid0_anim_40_left, this.uxid0_anim_40_right, this.uxid0_anim_40_easing, this.uxid0_anim_40_leftTangents, this.uxid0_anim_40_rightTangents, this.uxid0.CurrentTime);
        this.GlowBatch1.GlowColor = new Uno.Float3(px_48, px_49, px_50);
        Uno.Float px_51 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_41_time, this.uxid0_anim_41_left, this.uxid0_anim_41_right, this.uxid0_anim_41_easing, this.uxid0_anim_41_leftTangents, this.uxid0_anim_41_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_52 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_42_time, this.uxid0_anim_42_left, this.uxid0_anim_42_right, this.uxid0_anim_42_easing, this.uxid0_anim_42_leftTangents, this.uxid0_anim_42_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_53 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_43_time, this.uxid0_anim_43_left, this.uxid0_anim_43_right, this.uxid0_anim_43_easing, this.uxid0_anim_43_leftTangents, this.uxid0_anim_43_rightTangents, this.uxid0.CurrentTime);
        this.GlowBatch1.NoColor = new Uno.Float3(px_51, px_52, px_53);
        // The Const settings of GlowBatch1 do not follow curve order. Curve 44 drives Const1, 45
        // drives Const4, 46 drives Const2 and 47 drives Const3, so any renumbering of curves has
        // to keep this mapping.
        this.GlowBatch1.Const1 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_44_time, this.uxid0_anim_44_left, this.uxid0_anim_44_right, this.uxid0_anim_44_easing, this.uxid0_anim_44_leftTangents, this.uxid0_anim_44_rightTangents, this.uxid0.CurrentTime);
        this.GlowBatch1.Const4 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_45_time, this.uxid0_anim_45_left, this.uxid0_anim_45_right, this.uxid0_anim_45_easing, this.uxid0_anim_45_leftTangents, this.uxid0_anim_45_rightTangents, this.uxid0.CurrentTime);
        this.GlowBatch1.Const2 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_46_time, this.uxid0_anim_46_left, this.uxid0_anim_46_right, this.uxid0_anim_46_easing, this.uxid0_anim_46_leftTangents, this.uxid0_anim_46_rightTangents, this.uxid0.CurrentTime);
        this.GlowBatch1.Const3 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_47_time, this.uxid0_anim_47_left, this.uxid0_anim_47_right, this.uxid0_anim_47_easing, this.uxid0_anim_47_leftTangents, this.uxid0_anim_47_rightTangents, this.uxid0.CurrentTime);
        // Curves 48 to 50 set Transform4.Position and curves 51 to 53 its RotationDegrees. Both
        // vectors are replaced entirely, so no axis keeps a value set elsewhere, unlike
        // Transform10 above.
        float px_54 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_48_time, this.uxid0_anim_48_left, this.uxid0_anim_48_right, this.uxid0_anim_48_easing, this.uxid0_anim_48_leftTangents, this.uxid0_anim_48_rightTangents, this.uxid0.CurrentTime);
        float px_55 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_49_time, this.uxid0_anim_49_left, this.uxid0_anim_49_right, this.uxid0_anim_49_easing, this.uxid0_anim_49_leftTangents, this.uxid0_anim_49_rightTangents, this.uxid0.CurrentTime);
        float px_56 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_50_time, this.uxid0_anim_50_left, this.uxid0_anim_50_right, this.uxid0_anim_50_easing, this.uxid0_anim_50_leftTangents, this.uxid0_anim_50_rightTangents, this.uxid0.CurrentTime);
        this.Transform4.Position = new Uno.Float3(px_54, px_55, px_56);
        float px_57 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_51_time, this.uxid0_anim_51_left, this.uxid0_anim_51_right, this.uxid0_anim_51_easing, this.uxid0_anim_51_leftTangents, this.uxid0_anim_51_rightTangents, this.uxid0.CurrentTime);
        float px_58 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_52_time, this.uxid0_anim_52_left, this.uxid0_anim_52_right, this.uxid0_anim_52_easing, this.uxid0_anim_52_leftTangents, this.uxid0_anim_52_rightTangents, this.uxid0.CurrentTime);
        float px_59 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_53_time, this.uxid0_anim_53_left, this.uxid0_anim_53_right, this.uxid0_anim_53_easing, this.uxid0_anim_53_leftTangents, this.uxid0_anim_53_rightTangents, this.uxid0.CurrentTime);
        this.Transform4.RotationDegrees = new Uno.Float3(px_57, px_58, px_59);
        // Curves 54 to 56 replace all three axes of Transform11.Position.
        float px_60 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_54_time, this.uxid0_anim_54_left, this.uxid0_anim_54_right, this.uxid0_anim_54_easing, this.uxid0_anim_54_leftTangents, this.uxid0_anim_54_rightTangents, this.uxid0.CurrentTime);
        float px_61 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_55_time, this.uxid0_anim_55_left, this.uxid0_anim_55_right, this.uxid0_anim_55_easing, this.uxid0_anim_55_leftTangents, this.uxid0_anim_55_rightTangents, this.uxid0.CurrentTime);
        float px_62 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_56_time, this.uxid0_anim_56_left, this.uxid0_anim_56_right, this.uxid0_anim_56_easing, this.uxid0_anim_56_leftTangents, this.uxid0_anim_56_rightTangents, this.uxid0.CurrentTime);
        this.Transform11.Position = new Uno.Float3(px_60, px_61, px_62);
        // Curve 57 sets PointLight1PointLight.Range. Curves 58 to 60 then replace all three
        // channels of its Color, whereas PointLight2PointLight above keeps its third channel.
        this.PointLight1PointLight.Range = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_57_time, this.uxid0_anim_57_left, this.uxid0_anim_57_right, this.uxid0_anim_57_easing, this.uxid0_anim_57_leftTangents, this.uxid0_anim_57_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_63 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_58_time, this.uxid0_anim_58_left, this.uxid0_anim_58_right, this.uxid0_anim_58_easing, this.uxid0_anim_58_leftTangents, this.uxid0_anim_58_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_64 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_59_time, this.uxid0_anim_59_left, this.uxid0_anim_59_right, this.uxid0_anim_59_easing, this.uxid0_anim_59_leftTangents, this.uxid0_anim_59_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_65 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_60_time, this.uxid0_anim_60_left, this.uxid0_anim_60_right, this.uxid0_anim_60_easing, this.uxid0_anim_60_leftTangents, this.uxid0_anim_60_rightTangents, this.uxid0.CurrentTime);
        this.PointLight1PointLight.Color = new Uno.Float3(px_63, px_64, px_65);
        // Curves 61 to 63 set the X, Y and Z channels of DefaultMaterial2.EmissiveColor.
        Uno.Float px_66 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_61_time, this.uxid0_anim_61_left, this.uxid0_anim_61_right, this.uxid0_anim_61_easing, this.uxid0_anim_61_leftTangents, this.uxid0_anim_61_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_67 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_62_time, this.uxid0_anim_62_left, this.uxid0_anim_62_right, this.uxid0_anim_62_easing, this.uxid0_anim_62_leftTangents, this.uxid0_anim_62_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_68 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_63_time, this.uxid0_anim_63_left, this.uxid0_anim_63_right, this.uxid0_anim_63_easing, this.uxid0_anim_63_leftTangents, this.uxid0_anim_63_rightTangents, this.uxid0.CurrentTime);
        this.DefaultMaterial2.EmissiveColor = new Uno.Float3(px_66, px_67, px_68);
        // Transform12 is the one target with position (curves 64 to 66), rotation in degrees (67
        // to 69) and scale (70 to 72) all animated. Curve 72 is the highest index sampled in this
        // method.
        Uno.Float px_69 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_64_time, this.uxid0_anim_64_left, this.uxid0_anim_64_right, this.uxid0_anim_64_easing, this.uxid0_anim_64_leftTangents, this.uxid0_anim_64_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_70 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_65_time, this.uxid0_anim_65_left, this.uxid0_anim_65_right, this.uxid0_anim_65_easing, this.uxid0_anim_65_leftTangents, this.uxid0_anim_65_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_71 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_66_time, this.uxid0_anim_66_left, this.uxid0_anim_66_right, this.uxid0_anim_66_easing, this.uxid0_anim_66_leftTangents, this.uxid0_anim_66_rightTangents, this.uxid0.CurrentTime);
        this.Transform12.Position = new Uno.Float3(px_69, px_70, px_71);
        Uno.Float px_72 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_67_time, this.uxid0_anim_67_left, this.uxid0_anim_67_right, this.uxid0_anim_67_easing, this.uxid0_anim_67_leftTangents, this.uxid0_anim_67_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_73 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_68_time, this.uxid0_anim_68_left, this.uxid0_anim_68_right, this.uxid0_anim_68_easing, this.uxid0_anim_68_leftTangents, this.uxid0_anim_68_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_74 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_69_time, this.uxid0_anim_69_left, this.uxid0_anim_69_right, this.uxid0_anim_69_easing, this.uxid0_anim_69_leftTangents, this.uxid0_anim_69_rightTangents, this.uxid0.CurrentTime);
        this.Transform12.RotationDegrees = new Uno.Float3(px_72, px_73, px_74);
        Uno.Float px_75 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_70_time, this.uxid0_anim_70_left, this.uxid0_anim_70_right, this.uxid0_anim_70_easing, this.uxid0_anim_70_leftTangents, this.uxid0_anim_70_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_76 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_71_time, this.uxid0_anim_71_left, this.uxid0_anim_71_right, this.uxid0_anim_71_easing, this.uxid0_anim_71_leftTangents, this.uxid0_anim_71_rightTangents, this.uxid0.CurrentTime);
        Uno.Float px_77 = global::Uno.Scenes.Designer.AnimationHelpers.Sample(this.uxid0_anim_72_time, this.uxid0_anim_72_left, this.uxid0_anim_72_right, this.uxid0_anim_72_easing, this.uxid0_anim_72_leftTangents, this.uxid0_anim_72_rightTangents, this.uxid0.CurrentTime);
        this.Transform12.Scaling = new Float3(px_75, px_76, px_77);
    }
    /// <summary>
    /// Copies the current camera and GroupController1's values into the scene and its four fields,
    /// then calls base.OnUpdate last. This method reads GroupController1 but never writes it, and
    /// it does not call Update_uxid0 itself.
    /// </summary>
    protected override void OnUpdate()
    {
        // The scene's Camera is taken from CameraControl1 on every call, so any camera assigned to
        // the scene elsewhere is replaced here.
        this.Camera = this.CameraControl1.Camera;
        // Each of the four fields gets one item of GroupController1's data in Value and
        // GroupController1.Color in FuckbarColorFaen. The colour is read anew before each
        // assignment, so as long as GroupController1 is unchanged between reads, all four receive
        // the same colour.
        this.AtomNumber.Value = this.GroupController1.Number;
        var fx_1 = this.GroupController1.Color;
        this.AtomNumber.FuckbarColorFaen = fx_1;
        // Short, Name and Density feed ChemicalSymbol, Name and Density below, in the same
        // Value-then-colour pattern as AtomNumber.
        this.ChemicalSymbol.Value = this.GroupController1.Short;
        var fx_2 = this.GroupController1.Color;
        this.ChemicalSymbol.FuckbarColorFaen = fx_2;
        this.Name.Value = this.GroupController1.Name;
        var fx_3 = this.GroupController1.Color;
        this.Name.FuckbarColorFaen = fx_3;
        this.Density.Value = this.GroupController1.Density;
        var fx_4 = this.GroupController1.Color;
        this.Density.FuckbarColorFaen = fx_4;
        // Called after all copies so that whatever the base Scene update does sees this call's
        // camera and field values rather than the previous ones.
        base.OnUpdate();
    }
    /// <summary>
    /// Static setup that pairs each asset path with a model fetched from BundleRegistry by index.
    /// It stores what PreloadedResources.Add returns in _uxModel0 and _uxModel1.
    /// </summary>
    public static void _TypeInit()
    {
        // The explicit cast to Model throws InvalidCastException if the bundle entry is some other
        // type. Calling _TypeInit twice repeats both Add calls with the same paths.
        _uxModel0 = PreloadedResources.Add("Assets/Squid.fbx", (global::Uno.Content.Models.Model)global::Uno.Runtime.Implementation.Internal.BundleRegistry.Get(8));
        // The second model is fetched the same way, from its own bundle index, and its reference
        // is kept in _uxModel1.
        _uxModel1 = PreloadedResources.Add("Assets/skybox.DAE", (global::Uno.Content.Models.Model)global::Uno.Runtime.Implementation.Internal.BundleRegistry.Get(7));
    }
}
}
