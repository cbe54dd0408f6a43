/*
 * Draws non-shadowed point and spot lights as volumes over the G-buffer textures, one draw call
 * per light type. The constructor builds everything once: a sphere mesh for point lights, a
 * hand-built 8-corner, 36-index cube for spot lights, and two draw calls bound to bundled shader
 * programs. Each Visit filters lights and sets the same render state. It then uploads the light's
 * color, multiplier and their product, the camera matrices, the depth range and view-space light
 * data, and binds the diffuse/shininess and normal/depth textures.
 */
using Uno.Scenes;
using Uno.Content.Models;
using Uno.Graphics;
using Uno;
using Lorsara;

namespace Lorsara.WowFactory
{
    class LightRenderer : LightRendererBase, ILightVisitor
    {
        void init_DrawCalls()
        {
            // Unit-radius sphere with 32 by 32 segments. The light's absolute transform positions
            // it, and range is passed separately as uniform 1.
            Visit_Mesh_b572fb29_7_0_24 = new Uno.Scenes.Mesh(new Uno.Content.Models.ModelDrawable(Uno.Content.Models.MeshGenerator.CreateSphere(new Uno.Float3(0f), 1f, 32, 32), null));

            // The first draw call serves point lights and the second serves spot lights.
            _draw_b572fb29 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(61));
            _draw_8f1c151d = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(62));

            // 36 indices make 12 triangles, two per face of the cube. For example, 0,1,2,2,3,0
            // joins corners (-1,-1,-1), (1,-1,-1), (1,1,-1) and (-1,1,-1), which is the z = -1
            // face.
            ushort[] __temp_Visit_indices_8f1c151d_6_1_32 = new ushort[36]
            {
                0, 1, 2, 2, 3, 0, 1, 5, 6, 6, 2, 1, 4, 7, 6, 6, 5, 4, 0, 3, 7, 7, 4, 0, 5, 1, 0, 0, 4, 5, 2, 6, 
                7, 7, 3, 2
            };
            Visit_Corners_8f1c151d_6_3_2 = new Uno.Graphics.IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(__temp_Visit_indices_8f1c151d_6_1_32)
                , Uno.Graphics.BufferUsage.None);
            // Eight corners spanning the ±1 cube, each three floats (12 bytes), which matches the
            // stride given in the spot light's Attrib call.
            Visit_Corners_8f1c151d_6_3_3 = new Uno.Graphics.VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(new Uno.Float3[]
                {
                    new Uno.Float3(-1f, -1f, -1f), new Uno.Float3(1f, -1f, -1f), new Uno.Float3(1f, 1f, -1f), new Uno.Float3(-1f, 1f, -1f), new Uno.Float3(-1f, -1f, 1f), new Uno.Float3(1f, -1f, 1f), 
                    new Uno.Float3(1f, 1f, 1f), new Uno.Float3(-1f, 1f, 1f)
                })
                , Uno.Graphics.BufferUsage.None);
            // The CPU copy is kept only so Draw can read its Length (36).
            Visit_indices_8f1c151d_6_1_32 = __temp_Visit_indices_8f1c151d_6_1_32;
        }
        public override void Visit(Uno.Scenes.PointLight light)
        {
            // Shadow-casting point lights are drawn here only when DrawShadows is true, and
            // without any shadow map.
            if(light.CastShadow)
            {
                if(!(DrawShadows))
                    return;
            }
            // Uses the same brightness cutoff as the other renderers: the summed absolute color
            // times the multiplier must reach 1e-5.
            if(!( Sum(Uno.Math.Abs(light.Color)) * light.Multiplier >= 1e-05f))
                return;
            // Blending is on and depth testing off. Front-face culling keeps the volume visible
            // from inside.
            _draw_b572fb29.BlendEnabled = true;
            _draw_b572fb29.DepthTestEnabled = false;
            _draw_b572fb29.LineWidth = 1f;
            _draw_b572fb29.CullFace = Uno.Graphics.PolygonFace.Front;
            _draw_b572fb29.Use();
            _draw_b572fb29.Attrib(0, Visit_Mesh_b572fb29_7_0_24.Batches[0].Positions.DataType, Visit_Mesh_b572fb29_7_0_24.Batches[0].Positions.VertexBuffer, Visit_Mesh_b572fb29_7_0_24.Batches[0].Positions.StrideInBytes, 0);
            _draw_b572fb29.Uniform(1, light.Range);
            _draw_b572fb29.Uniform(2, light.Entity.Transform.Absolute);
            _draw_b572fb29.Uniform(3, Context.Camera.Frustum.ViewProjection);
            // Color and multiplier are passed separately and also premultiplied in uniform 8.
            _draw_b572fb29.Uniform(4, light.Color);
            _draw_b572fb29.Uniform(5, light.Multiplier);
            _draw_b572fb29.Uniform(6, base.NormalDepth.Near);
            _draw_b572fb29.Uniform(7, base.NormalDepth.Far);
            _draw_b572fb29.Uniform(8, light.Color * light.Multiplier);
            // Transforming the origin by the light-to-view matrix yields the light's position in
            // camera view space.
            _draw_b572fb29.Uniform(9, Uno.Vector.TransformCoordinate(new Uno.Float3(0f), Uno.Matrix.Mul(light.Entity.Transform.Absolute, Context.Camera.Frustum.View)));
            _draw_b572fb29.Sampler(10, base.DiffuseShininess.Texture, Uno.Graphics.SamplerState.NearestClamp);
            _draw_b572fb29.Sampler(11, NormalDepth.Texture, Uno.Graphics.SamplerState.NearestClamp);
            _draw_b572fb29.Draw(Visit_Mesh_b572fb29_7_0_24.Batches[0].IndexCount, Visit_Mesh_b572fb29_7_0_24.Batches[0].Indices.DataType, Visit_Mesh_b572fb29_7_0_24.Batches[0].Indices.IndexBuffer);
        }
        /// <summary>
        /// Defaults to false, so shadow-casting point lights are skipped unless a caller enables
        /// it.
        /// </summary>
        bool _DrawShadows = false;
        public bool DrawShadows
        {
            get { return _DrawShadows; }
            set { _DrawShadows = value; }
        }
        public override void Visit(Uno.Scenes.SpotLight light)
        {
            // Shadow-casting spot lights return here. ShadowMapLightRenderer draws only those, so
            // together the two renderers split spot lights on CastShadow.
            if(light.CastShadow)
                return;
            if(!( Sum(Uno.Math.Abs(light.Color)) * light.Multiplier >= 1e-05f))
                return;
            // A fresh frustum and entity are built on each call. The constructor values are then
            // overridden: field of view from Extent, far plane from Range, near plane fixed at 1,
            // square aspect.
            var cam = new Frustum(45f, 1f, 10f, 800f);
            var camEntity = new Entity();
            // The Transform component must be added before the frustum, because the next lines
            // write through cam.Entity.Transform.
            camEntity.Components.Add(new Transform());
            camEntity.Components.Add(cam);
            // The frustum takes the light's world position and rotation, so its view looks along
            // the light.
            cam.Entity.Transform.AbsolutePosition = light.Entity.FindTransform().AbsolutePosition;
            cam.Entity.Transform.AbsoluteRotationQuaternion = light.Entity.FindTransform().AbsoluteRotationQuaternion;
            cam.UseContextAspect = false;
            cam.FovDegrees = light.Extent;
            cam.ZFar = light.Range;
            cam.ZNear = 1f;
            cam.Aspect = 1f;
            // Combines the light's world transform with the camera view and is reused for the two
            // view-space uniforms below.
            var lightToView = Uno.Matrix.Mul(light.Entity.Transform.Absolute, Context.Camera.Frustum.View);
            _draw_8f1c151d.BlendEnabled = true;
            _draw_8f1c151d.DepthTestEnabled = false;
            _draw_8f1c151d.LineWidth = 1f;
            _draw_8f1c151d.CullFace = Uno.Graphics.PolygonFace.Front;
            _draw_8f1c151d.Use();
            // Corner positions are read as Float3 with a 12-byte stride from the ±1 cube. That
            // cube matches the clip-space volume that cam.InverseProjection maps onto the spot
            // frustum.
            _draw_8f1c151d.Attrib(0, Uno.Graphics.VertexAttributeType.Float3, Visit_Corners_8f1c151d_6_3_3, 12, 0);
            _draw_8f1c151d.Uniform(1, cam.InverseProjection);
            _draw_8f1c151d.Uniform(2, light.Entity.Transform.Absolute);
            _draw_8f1c151d.Uniform(3, Context.Camera.Frustum.ViewProjection);
            _draw_8f1c151d.Uniform(4, light.Color);
            _draw_8f1c151d.Uniform(5, light.Multiplier);
            _draw_8f1c151d.Uniform(6, base.NormalDepth.Near);
            _draw_8f1c151d.Uniform(7, base.NormalDepth.Far);
            _draw_8f1c151d.Uniform(8, light.Color * light.Multiplier);
            _draw_8f1c151d.Uniform(9, light.Range);
            _draw_8f1c151d.Uniform(10, Context.Camera.Frustum.Entity.Transform.Absolute);
            _draw_8f1c151d.Uniform(11, cam.ViewProjection);
            _draw_8f1c151d.Uniform(12, Uno.Vector.TransformCoordinate(new Uno.Float3(0f), lightToView));
            // TransformNormal ignores translation, so the light's local -Z axis becomes its facing
            // direction in view space.
            _draw_8f1c151d.Uniform(13, Uno.Vector.TransformNormal(new Uno.Float3(0f, 0f, -1f), lightToView));
            _draw_8f1c151d.Sampler(14, base.DiffuseShininess.Texture, Uno.Graphics.SamplerState.NearestClamp);
            _draw_8f1c151d.Sampler(15, NormalDepth.Texture, Uno.Graphics.SamplerState.NearestClamp);
            // Draws all 36 ushort indices from the shared cube index buffer.
            _draw_8f1c151d.Draw(Visit_indices_8f1c151d_6_1_32.Length, Uno.Graphics.IndexType.UShort, Visit_Corners_8f1c151d_6_3_2);
        }
        /// <summary>
        /// Builds the meshes, buffers and draw calls before any Visit can run.
        /// </summary>
        public LightRenderer(GBuffer buffer)
            :   base(buffer)
        {
            init_DrawCalls();
        }
        global::Uno.Scenes.Mesh Visit_Mesh_b572fb29_7_0_24;
        global::Uno.Graphics.IndexBuffer Visit_Corners_8f1c151d_6_3_2;
        global::Uno.Graphics.VertexBuffer Visit_Corners_8f1c151d_6_3_3;
        ushort[] Visit_indices_8f1c151d_6_1_32;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_b572fb29;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_8f1c151d;
    }
}
