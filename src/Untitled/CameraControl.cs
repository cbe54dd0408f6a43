/*
 * Drives one camera, chosen from a list by CameraIndex, on each update. It can orbit the camera
 * around a target and add a shake offset. With the spinner on, the camera sits on a circle of
 * Radius in the XY plane at z = Height, at angle GameTime × Speed, and is turned toward the
 * target's position, or the origin, with +Z up. Shake then adds a sine/cosine offset scaled by
 * ShakeAmount. Nothing happens while the list is empty.
 */
using Uno;
using Uno.Scenes;
using Uno.Designer;
using System;


using Uno.Collections;

namespace Untitled
{
    public class CameraControl : Node
    {

        private List<Entity> _cameras;

        public List<Entity> Cameras { get { return _cameras; } }

        /// <summary>
        /// A separate transform used only as the LookAt goal; each orbit update copies Target's
        /// position into it or sets it to the origin.
        /// </summary>
        private Transform _lookAtTarget;

        float _GameTime;

        /// <summary>
        /// Set from outside; multiplied by Speed it gives the orbit angle in radians.
        /// </summary>
        public float GameTime { get { return _GameTime; } set { _GameTime = value; } }

        [Group("Camera spinner")] [DesignerName("Enable")] private float _EnableSpinner;

        [DesignerName("Enable")]
        [Group("Camera spinner")]
        public float EnableSpinner {
            get { return _EnableSpinner; }
            set { _EnableSpinner = value; }
            }

        [Group("Camera spinner")]
        [Range(25, 500)]
        private float _Radius;

        [Group("Camera spinner")]
        [Range(25, 500)]
        public float Radius {
           get { return _Radius; }
           set{ _Radius = value; }
        }

        [Group("Camera spinner")]
        [Range(0, 10)]
        private float _Speed;

        [Group("Camera spinner")]
        [Range(0,10)]
        public float Speed {
           get { return _Speed; }
           set { _Speed = value; }
        }


        [Group("Camera spinner")]
        [Range(-500, 500)]
        private float _Height;

        [Group("Camera spinner")]
        [Range(-500, 500)]
        public float Height {
           get { return _Height; }
           set { _Height = value; }
        }

        [Group("Camera spinner")]
        private Entity _Target;

        [Group("Camera spinner")]
        public Entity Target
        {
           get { return _Target; }
        }

        float _CameraIndex;

        public float CameraIndex { get { return _CameraIndex; } set {_CameraIndex = value; } }


        public Entity Camera { 
            get { 
                // Example: CameraIndex 2.7 with two cameras truncates to 2 and clamps to 1. With
                // an empty list no int is both above -1 and below 0, so the check returns null.
                int i = Uno.Math.Clamp((int)CameraIndex, 0, _cameras.Count - 1);

                return (i > -1 && i < _cameras.Count ? _cameras[i] : null);
            } 
        }

        [Group("Shake")]
        [Range(0, 10)]
        [DesignerName("Amount")]
        private float _ShakeAmount;

        [Group("Shake")]
        [Range(0, 10)]
        [DesignerName("Amount")]
        public float ShakeAmount
        {
           get { return _ShakeAmount; }

        }


        [Group("Shake")]
        [Range(0, 1)]
        [DesignerName("Speed")]
        private float _ShakeSpeed;

        [DesignerName("Speed")]
        [Group("Shake")]
        [Range(0, 1)]
        public float ShakeSpeed
        {
            get { return _ShakeSpeed; }

        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            if (_cameras.Count > 0) { 
                
                
                Entity cam = Camera;

                // Compared exactly with 1, so only that value turns the orbit on.
                if (EnableSpinner == 1)
                {

                    if (Target == null)
                    {
                        _lookAtTarget.Position = new Float3(0);
                    }
                    else {
                        _lookAtTarget.Position = Target.Transform.Position;
                    }
                    // At GameTime 0 this gives (0, Radius, Height); with Speed 1 and GameTime π/2
                    // it gives (Radius, 0, Height).
                    cam.Transform.Position = new Float3(Uno.Math.Sin(GameTime * Speed) * Radius, Uno.Math.Cos(GameTime * Speed) * Radius, Height);
                    cam.Transform.LookAt(_lookAtTarget, new Float3(0, 0, 1));

                }

                if(ShakeSpeed > 0.001f)
                {
                    // The phase comes from FrameTime rather than GameTime, scaled by 32 and
                    // ShakeSpeed; speeds at or below 0.001 skip the shake entirely.
                    var seed = Application.Current.FrameTime * 32;
                    seed *= ShakeSpeed;

                    var rot = new Float3((float)Uno.Math.Sin(seed), (float)Uno.Math.Cos(seed*0.9f),(float)Uno.Math.Sin(seed-0.5f));
                       
                    // Each component lies in [-1, 1], so the offset is at most ShakeAmount per
                    // axis. When the orbit ran this frame, the offset is applied on top of the
                    // orbit position.
                    cam.Transform.Position = cam.Transform.Position + rot*ShakeAmount;
                }

            }
        }
        public CameraControl()
        {
            _cameras = new List<Entity>();
            _lookAtTarget = new Transform();
        }
    }
}
