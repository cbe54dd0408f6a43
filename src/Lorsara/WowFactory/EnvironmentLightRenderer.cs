/*
 * Adds each environment light's contribution to the lighting result by drawing a cube with a
 * bundled GL shader program. The cube reads the normal/depth and diffuse/shininess textures the
 * renderer gets from its GBuffer. The constructor builds the cube mesh and draw call once. Each
 * Visit then drops lights too dim to matter, sets fixed render state, feeds the light's range,
 * transform and premultiplied color together with the camera matrices and depth range to the
 * program, binds three textures and draws.
 */
using Uno.Scenes;
using Uno.Content.Models;
using Uno;
using Lorsara;

namespace Lorsara.WowFactory
{
    class EnvironmentLightRenderer : LightRendererBase, ILightVisitor
    {
        void init_DrawCalls()
        {
            // The cube is built once at the origin, and the light's absolute transform in uniform
            // 2 places it for each light.
            Visit_Mesh_b8d117e9_7_0_14 = new Uno.Scenes.Mesh(new Uno.Content.Models.ModelDrawable(Uno.Content.Models.MeshGenerator.CreateCube(new Uno.Float3(0f), 0.5f), null));

            _draw_b8d117e9 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(63));
        }
        public override void Visit(Uno.Scenes.EnvironmentLight light)
        {
            // Skips lights whose summed absolute color components times the multiplier fall below
            // 1e-5. For example, color (0.001,0,0) with multiplier 0.005 gives 5e-6 and is
            // skipped. A zero or negative multiplier is always skipped.
            if(!( Sum(Uno.Math.Abs(light.Color)) * light.Multiplier >= 1e-05f))
                return;
            // Blending is on so this draw combines with the target's existing contents. Depth
            // testing is off so scene depth never clips the volume.
            _draw_b8d117e9.BlendEnabled = true;
            _draw_b8d117e9.DepthTestEnabled = false;
            _draw_b8d117e9.LineWidth = 1f;
            // Culling front faces leaves only back faces, so the cube still rasterizes when the
            // camera is inside it.
            _draw_b8d117e9.CullFace = Uno.Graphics.PolygonFace.Front;
            _draw_b8d117e9.Use();
            // Positions come from batch 0 only, and Draw must use the indices of that same batch.
            _draw_b8d117e9.Attrib(0, Visit_Mesh_b8d117e9_7_0_14.Batches[0].Positions.DataType, Visit_Mesh_b8d117e9_7_0_14.Batches[0].Positions.VertexBuffer, Visit_Mesh_b8d117e9_7_0_14.Batches[0].Positions.StrideInBytes, 0);
            _draw_b8d117e9.Uniform(1, light.Range);
            _draw_b8d117e9.Uniform(2, light.Entity.Transform.Absolute);
            _draw_b8d117e9.Uniform(3, Context.Camera.Frustum.ViewProjection);
            // Color is premultiplied on the CPU, so the shader gets one value per light.
            _draw_b8d117e9.Uniform(4, light.Color * light.Multiplier);
            _draw_b8d117e9.Uniform(5, base.NormalDepth.Near);
            _draw_b8d117e9.Uniform(6, base.NormalDepth.Far);
            _draw_b8d117e9.Uniform(7, Context.Camera.Transform.Absolute);
            // The G-buffer textures use nearest filtering and clamping so each pixel reads its own
            // texel unblended. The environment map is filtered linearly and wraps.
            _draw_b8d117e9.Sampler(8, DiffuseShininess.Texture, Uno.Graphics.SamplerState.NearestClamp);
            _draw_b8d117e9.Sampler(9, light.EnvironmentMap, Uno.Graphics.SamplerState.LinearWrap);
            _draw_b8d117e9.Sampler(10, NormalDepth.Texture, Uno.Graphics.SamplerState.NearestClamp);
            _draw_b8d117e9.Draw(Visit_Mesh_b8d117e9_7_0_14.Batches[0].IndexCount, Visit_Mesh_b8d117e9_7_0_14.Batches[0].Indices.DataType, Visit_Mesh_b8d117e9_7_0_14.Batches[0].Indices.IndexBuffer);
        }
        /// <summary>
        /// init_DrawCalls must run here, because Visit dereferences the mesh and draw-call fields
        /// it creates.
        /// </summary>
        public EnvironmentLightRenderer(GBuffer buffer)
            :   base(buffer)
        {
            init_DrawCalls();
        }
        global::Uno.Scenes.Mesh Visit_Mesh_b8d117e9_7_0_14;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_b8d117e9;
    }
}
