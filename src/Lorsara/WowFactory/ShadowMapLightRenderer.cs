/*
 * Renders shadow-casting spot lights in two phases per light. First it redraws the scene from the
 * light into a pooled framebuffer while a DepthPass is the active pass. Then it draws the light's
 * frustum volume over the G-buffer textures, sampling that framebuffer as the shadow map. The
 * scene is drawn by a delegate the caller supplies. One Frustum, attached to its own entity in the
 * constructor, is shared and reconfigured at the start of every Visit. The context's pass, render
 * target and camera are pushed and popped in strict reverse order.
 */
using Uno.Scenes;
using Uno.Graphics;
using Uno;
using Lorsara;

namespace Lorsara.WowFactory
{
    class ShadowMapLightRenderer : LightRendererBase, ILightVisitor
    {
        void init_DrawCalls()
        {
            // One draw call bound to a bundled shader program, plus the same ±1 corner cube used
            // for non-shadowed spot lights.
            _draw_b94959f3 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(60));

            // 36 indices make 12 triangles, two for each face of the 8-corner cube below.
            ushort[] __temp_Visit_indices_b94959f3_6_1_37 = new ushort[36]
            {
                0, 1, 2, 2, 3, 0, 1, 5, 6, 6, 2, 1, 4, 7, 6, 6, 5, 4, 0, 3, 7, 7, 4, 0, 5, 1, 0, 0, 4, 5, 2, 6, 
                7, 7, 3, 2
            };
            Visit_Corners_b94959f3_6_3_2 = new Uno.Graphics.IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(__temp_Visit_indices_b94959f3_6_1_37)
                , Uno.Graphics.BufferUsage.None);
            Visit_Corners_b94959f3_6_3_3 = new Uno.Graphics.VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(new Uno.Float3[]
                {
                    new Uno.Float3(-1f, -1f, -1f), new Uno.Float3(1f, -1f, -1f), new Uno.Float3(1f, 1f, -1f), new Uno.Float3(-1f, 1f, -1f), new Uno.Float3(-1f, -1f, 1f), new Uno.Float3(1f, -1f, 1f), 
                    new Uno.Float3(1f, 1f, 1f), new Uno.Float3(-1f, 1f, 1f)
                })
                , Uno.Graphics.BufferUsage.None);
            // The array is kept so Draw can use its Length (36).
            Visit_indices_b94959f3_6_1_37 = __temp_Visit_indices_b94959f3_6_1_37;
        }
        public override void Visit(Uno.Scenes.SpotLight light)
        {
            // Only shadow-casting spot lights are handled here; the others are drawn by
            // LightRenderer.
            if(!light.CastShadow)
                return;
            // Both early returns happen before the framebuffer lock, so every lock reaches the
            // Release at the end.
            if(!( Sum(Uno.Math.Abs(light.Color)) * light.Multiplier >= 1e-05f))
                return;
            // The shared frustum is re-aimed from the light's position and rotation. Its field of
            // view comes from Extent, its far plane from Range and its near plane from
            // ShadowMapNearPlane, with a square aspect.
            _cam.Entity.Transform.AbsolutePosition = light.Entity.FindTransform().AbsolutePosition;
            _cam.Entity.Transform.AbsoluteRotationQuaternion = light.Entity.FindTransform().AbsoluteRotationQuaternion;
            _cam.UseContextAspect = false;
            _cam.FovDegrees = light.Extent;
            _cam.ZFar = light.Range;
            _cam.ZNear = light.ShadowMapNearPlane;
            _cam.Aspect = 1f;
            
            var shadowResolution = light.ShadowMapResolution;
            // A square framebuffer with side ShadowMapResolution is locked from the pool and stays
            // locked until the lighting draw has sampled it.
            var shadowMapTexture = Uno.Scenes.FramebufferPool.Lock(shadowResolution, shadowResolution, Uno.Graphics.Format.RGBA8888, true);
            // The pass is pushed before the target and camera and popped after them, keeping the
            // context stack balanced.
            Uno.Scenes.Context.PushPass(_depthPass);
            
            Context.PushRenderTarget(shadowMapTexture, true);
            // Clears color to zero and depth to 1.
            Context.Clear(new Uno.Float4(0f, 0f, 0f, 0f), 1f);
            
            Context.PushCamera(_cam.Entity);
            // The caller's delegate draws the scene while the light's camera and the shadow target
            // are current. Flush runs before either is popped.
            _drawScene();
            Context.Flush();
            Context.PopCamera();
            
            Context.PopRenderTarget();
            Context.PopPass();     
            
            // Corners are derived from the same inverse projection passed as uniform 1, so both
            // describe the identical light frustum.
            var lightFrustum = new FrustumCorners(_cam.InverseProjection);
            
            var nearCornersInLightViewSpace = lightFrustum.NearCorners;
            var farCornersInLightViewSpace  = lightFrustum.FarCorners;            
            var lightToView = Uno.Matrix.Mul(light.Entity.Transform.Absolute, Context.Camera.Frustum.View);            

            _draw_b94959f3.BlendEnabled = true;
            _draw_b94959f3.DepthTestEnabled = false;
            _draw_b94959f3.LineWidth = 1f;
            _draw_b94959f3.CullFace = Uno.Graphics.PolygonFace.Front;
            _draw_b94959f3.Use();
            // Corner positions are read as Float3 with a 12-byte stride from the shared vertex
            // buffer.
            _draw_b94959f3.Attrib(0, Uno.Graphics.VertexAttributeType.Float3, Visit_Corners_b94959f3_6_3_3, 12, 0);
            _draw_b94959f3.Uniform(1, _cam.InverseProjection);
            _draw_b94959f3.Uniform(2, light.Entity.Transform.Absolute);
            _draw_b94959f3.Uniform(3, Context.Camera.Frustum.ViewProjection);
            _draw_b94959f3.Uniform(4, light.Color);
            _draw_b94959f3.Uniform(5, light.Multiplier);
            _draw_b94959f3.Uniform(6, base.NormalDepth.Near);
            _draw_b94959f3.Uniform(7, base.NormalDepth.Far);
            _draw_b94959f3.Uniform(8, light.Color * light.Multiplier);
            _draw_b94959f3.Uniform(9, Context.Camera.Frustum.Entity.Transform.Absolute);
            _draw_b94959f3.Uniform(10, _cam.ViewProjection);
            // Near and far frustum corners, plus the light camera's view matrix, are supplied for
            // the shadow lookup.
            _draw_b94959f3.Uniform(11, nearCornersInLightViewSpace);
            _draw_b94959f3.Uniform(12, farCornersInLightViewSpace);
            _draw_b94959f3.Uniform(13, _cam.View);
            // Depth bias is taken per light, so each light can tune it.
            _draw_b94959f3.Uniform(14, light.ShadowMapDepthBias);
            _draw_b94959f3.Uniform(15, light.Range);
            _draw_b94959f3.Uniform(16, Uno.Vector.TransformCoordinate(new Uno.Float3(0f), lightToView));
            _draw_b94959f3.Uniform(17, Uno.Vector.TransformNormal(new Uno.Float3(0f, 0f, -1f), lightToView));
            _draw_b94959f3.Sampler(18, base.DiffuseShininess.Texture, Uno.Graphics.SamplerState.NearestClamp);
            _draw_b94959f3.Sampler(19, NormalDepth.Texture, Uno.Graphics.SamplerState.NearestClamp);
            // The shadow map's color buffer is read with nearest filtering and clamping.
            _draw_b94959f3.Sampler(20, shadowMapTexture.ColorBuffer, Uno.Graphics.SamplerState.NearestClamp);
            _draw_b94959f3.Draw(Visit_indices_b94959f3_6_1_37.Length, Uno.Graphics.IndexType.UShort, Visit_Corners_b94959f3_6_3_2);
            
            // Returns the framebuffer to the pool once the draw has been issued.
            Uno.Scenes.FramebufferPool.Release(shadowMapTexture);
        }
        /// <summary>
        /// Pushed as the active pass while the shadow map is rendered.
        /// </summary>
        DepthPass _depthPass = new DepthPass();
        /// <summary>
        /// Called once per shadow-casting light to draw the scene from that light's camera.
        /// </summary>
        readonly System.Action _drawScene;
        /// <summary>
        /// Its constructor arguments are replaced on every Visit before use.
        /// </summary>
        Frustum _cam = new Frustum(45f, 1f, 10f, 800f);
        public ShadowMapLightRenderer(GBuffer buffer, System.Action drawScene)
            :   base(buffer)
        {
            _drawScene = drawScene;
            
            // Attaching a Transform and the frustum to an entity gives _cam the Entity.Transform
            // that Visit writes to. This must happen before any Visit.
            var camEntity = new Entity();
            camEntity.Components.Add(new Transform());
            camEntity.Components.Add(_cam);
            
            init_DrawCalls();
        }
        global::Uno.Graphics.IndexBuffer Visit_Corners_b94959f3_6_3_2;
        global::Uno.Graphics.VertexBuffer Visit_Corners_b94959f3_6_3_3;
        ushort[] Visit_indices_b94959f3_6_1_37;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_b94959f3;
    }
}
