/*
 * Builds a static batch with as many unit-cube copies as 16-bit indices allow and draws it with a
 * different shader program for each kind of render pass. The constructor writes the geometry once
 * and ends by calling init_DrawCalls, which prepares a constant color value and five draw calls.
 * On each OnDraw the current pass type is tested in a fixed order and at most one of those draw
 * calls is issued. Each draw call sends the same property uniforms plus the camera data its pass's
 * program takes. An emissive pass, or a pass that matches none of the tests, draws nothing.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Scenes.Batching;
using Uno.Content.Models;
using Uno.Runtime.Implementation;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Designer;
using Lorsara.WowFactory;

namespace Untitled
{
    public class TunnelBatch: Entity
    {
        /// <summary>
        /// Geometry for all cubes, written once in the constructor. Every pass branch draws the
        /// whole batch with its full index count.
        /// </summary>
        Batch SingleBatch;
        int cubeCount;
        /// <summary>
        /// Set once in init_DrawCalls and sent unchanged to the diffuse-shininess program every
        /// frame.
        /// </summary>
        Float4 OnDraw_PixelColor_490eff2f_9_5_9;

        [Range(0f, 1f)]
        float _Freq;
        [Range(0f, 1f)]
        public float Freq
        {
            [Range(0f, 1f)]
            get{ return this._Freq; }
            [Range(0f, 1f)]
            set { _Freq = value; }
        }

        [Range(10, 50)]
        float _Amp;
        [Range(10, 50)]
        public float Amp
        {
            [Range(10, 50)]
            get{ return this._Amp; }
            [Range(10, 50)]
            set { _Amp = value; }
        }

        float _CubeScale;
        public float CubeScale
        {
            get{ return this._CubeScale; }
            set { _CubeScale = value; }
        }

        /// <summary>
        /// Distinct from CubeScale by letter case alone. The property below has only a setter, so
        /// the value can be written from outside but not read back through it.
        /// </summary>
        [Range(1f, 10f)] float _cubeScale;
        [Range(1f, 10f)]
        public float cubeScale {
            [Range(1f, 10f)]
            set { _cubeScale = value; }
        }
        [Range(0.5f, 5f)] float _scaleRandomScale;
        [Range(0.5f, 5f)]
        public float scaleRandomScale {
            [Range(0.5f, 5f)]
            set { _scaleRandomScale = value; }
        }
        [Range(0.1f, 10f)] float _cubeSpacing;
        [Range(0.1f, 10f)]
        public float cubeSpacing {
            [Range(0.1f, 10f)]
            set { _cubeSpacing = value; }
        }
        [Range(0.1f, 5f)] float _positionRandomScale;
        [Range(0.1f, 5f)]
        public float positionRandomScale {
            [Range(0.1f, 5f)]
            set { _positionRandomScale = value; }
        }
        [Range(1f, 200f)] float _circleSize;
        [Range(1f, 200f)]
        public float circleSize {
            [Range(1f, 200f)]
            set { _circleSize = value; }
        }
        /// <summary>
        /// Unlike the other lowercase properties, this one has a getter as well as a setter.
        /// </summary>
        [Range(0.5f, 10f)] float _cubeLength;
        [Range(0.5f, 10f)]
        public float cubeLength
        {
            [Range(0.5f, 10f)]
            get{ return this._cubeLength; }
            [Range(0.5f, 10f)]
            set { _cubeLength = value; }
        }        
        /// <summary>
        /// As with the other properties, Range marks the intended range; the setters do not clamp.
        /// </summary>
        [Range(0, 50)]
        float _Const1;
        [Range(0, 50)]
        public float Const1
        {
            [Range(0, 50)]
            get{ return this._Const1; }
            [Range(0, 50)]
            set { _Const1 = value; }
        }
        [Range(1, 50)]
        float _Const2;
        [Range(1, 50)]
        public float Const2
        {
            [Range(1, 50)]
            get{ return this._Const2; }
            [Range(1, 50)]
            set { _Const2 = value; }
        }
        [Range(1,50)]
        float _Const3;
        [Range(1, 50)]
        public float Const3
        {
            [Range(1, 50)]
            get{ return this._Const3; }
            [Range(1, 50)]
            set { _Const3 = value; }
        }
        [Range(0,100)]
        float _Const4;
        [Range(0, 100)]
        public float Const4
        {
            [Range(0, 100)]
            get{ return this._Const4; }
            [Range(0, 100)]
            set { _Const4 = value; }
        }

        /// <summary>
        /// Each test uses as with a null check, so only the first matching branch in the chain
        /// runs. Reordering the tests changes which program a pass gets if a pass object matches
        /// more than one type. Every branch binds Positions and Attrib0Buffer as its first two
        /// attributes and then the eight property uniforms in the same order, shifted by one slot
        /// where Normals is also bound.
        /// </summary>
        protected override void OnDraw()
        {
            // Diffuse-shininess pass. Besides the shared uniforms, it takes ViewProjection (the
            // model matrix is the identity) and the constant color from init_DrawCalls at slot 11.
            if (Context.Pass as DiffuseShininessPass != null) {
                _draw_490eff2f.LineWidth  = 1f;
                _draw_490eff2f
                    .Use()
                    .Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0)
                    .Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0)
                    .Uniform( 2, CubeScale)
                    .Uniform( 3, (float)Application.Current.FrameTime)
                    .Uniform( 4, Amp)
                    .Uniform( 5, Freq)
                    .Uniform( 6, Const4)
                    .Uniform( 7, Const1)
                    .Uniform( 8, Const2)
                    .Uniform( 9, Const3)
                    .Uniform( 10, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection))
                    .Uniform( 11, OnDraw_PixelColor_490eff2f_9_5_9)
                    .Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer); } else { if (Context.Pass as NormalDepthPass != null) {
                // The normal-depth branch is the only one that binds Normals. Slot 11 is the
                // upper-left 3x3 of the view matrix, built from the xyz of its first three rows.
                // Slots 12 and 13 pass ZNear and the depth span; ZNear 1 and ZFar 1000 give 999.
                _draw_d9ae3de0.LineWidth  = 1f;
                _draw_d9ae3de0
                    .Use()
                    .Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0)
                    .Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0)
                    .Attrib(2, SingleBatch.Normals.DataType, SingleBatch.Normals.VertexBuffer, SingleBatch.Normals.StrideInBytes, 0)
                    .Uniform( 3, CubeScale)
                    .Uniform( 4, (float)Application.Current.FrameTime)
                    .Uniform( 5, Amp)
                    .Uniform( 6, Freq)
                    .Uniform( 7, Const4)
                    .Uniform( 8, Const1)
                    .Uniform( 9, Const2)
                    .Uniform( 10, Const3)
                    .Uniform( 11, new Float3x3(new Float3(Context.Camera.Frustum.View.Row0.X, Context.Camera.Frustum.View.Row0.Y, Context.Camera.Frustum.View.Row0.Z), new Float3(Context.Camera.Frustum.View.Row1.X, Context.Camera.Frustum.View.Row1.Y, Context.Camera.Frustum.View.Row1.Z), new Float3(Context.Camera.Frustum.View.Row2.X, Context.Camera.Frustum.View.Row2.Y, Context.Camera.Frustum.View.Row2.Z)))
                    .Uniform( 12, Context.Camera.Frustum.ZNear)
                    .Uniform( 13, (Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear))
                    .Uniform( 14, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection))
                    .Uniform( 15, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.View))
                    .Uniform( 16, Matrix.Transpose(Matrix.Invert(Float4x4.Identity)))
                    .Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer); } else { if (Context.Pass as Lorsara.WowFactory.DepthPass != null) {
                // This DepthPass is the type from the imported non-Uno namespace, distinct from
                // the Uno.Scenes.DepthPass tested further down. It sends the same near plane and
                // depth span as the normal-depth branch, plus View and ViewProjection, but binds
                // no normals.
                _draw_383b0f25.LineWidth  = 1f;
                _draw_383b0f25
                    .Use()
                    .Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0)
                    .Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0)
                    .Uniform( 2, CubeScale)
                    .Uniform( 3, (float)Application.Current.FrameTime)
                    .Uniform( 4, Amp)
                    .Uniform( 5, Freq)
                    .Uniform( 6, Const4)
                    .Uniform( 7, Const1)
                    .Uniform( 8, Const2)
                    .Uniform( 9, Const3)
                    .Uniform( 10, Context.Camera.Frustum.ZNear)
                    .Uniform( 11, (Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear))
                    .Uniform( 12, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection))
                    .Uniform( 13, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.View))
                    .Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer); } else { if (Context.Pass as EmissivePass != null) {
                } else { if (Context.Pass as Uno.Scenes.DepthPass != null) {
                // Uno.Scenes.DepthPass. All four color channel writes are turned off, so this draw
                // can change depth but no color. It is reached only when the pass is none of the
                // earlier types, including EmissivePass, whose branch is empty.
                _draw_c2a0dfe.WriteRed = false;
                _draw_c2a0dfe.WriteGreen = false;
                _draw_c2a0dfe.WriteBlue = false;
                _draw_c2a0dfe.WriteAlpha = false;_draw_c2a0dfe.LineWidth  = 1f;
                _draw_c2a0dfe
                    .Use()
                    .Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0)
                    .Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0)
                    .Uniform( 2, CubeScale)
                    .Uniform( 3, (float)Application.Current.FrameTime)
                    .Uniform( 4, Amp)
                    .Uniform( 5, Freq)
                    .Uniform( 6, Const4)
                    .Uniform( 7, Const1)
                    .Uniform( 8, Const2)
                    .Uniform( 9, Const3)
                    .Uniform( 10, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection))
                    .Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer); } else { if (Context.Pass as DefaultPass != null) {
                // Default pass: same attributes and uniforms as the Uno depth branch, with the
                // color write flags left untouched.
                _draw_6ab6df43.LineWidth  = 1f;
                _draw_6ab6df43
                    .Use()
                    .Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0)
                    .Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0)
                    .Uniform( 2, CubeScale)
                    .Uniform( 3, (float)Application.Current.FrameTime)
                    .Uniform( 4, Amp)
                    .Uniform( 5, Freq)
                    .Uniform( 6, Const4)
                    .Uniform( 7, Const1)
                    .Uniform( 8, Const2)
                    .Uniform( 9, Const3)
                    .Uniform( 10, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection))
                    .Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer); }}}}}} }

        /// <summary>
        /// One draw call per drawing branch in OnDraw, all created in init_DrawCalls. Each wraps
        /// the program whose attribute and uniform slots its branch fills.
        /// </summary>
        GLDrawCall _draw_490eff2f;
        GLDrawCall _draw_d9ae3de0;
        GLDrawCall _draw_383b0f25;
        GLDrawCall _draw_c2a0dfe;
        GLDrawCall _draw_6ab6df43;
        
        void init_DrawCalls()
        {
            // The rgb part is white. The w component packs two floats; the second is Saturate of
            // the length of (1,1,1), which is about 1.732 and so clamps to 1.
            OnDraw_PixelColor_490eff2f_9_5_9 = new Float4(new Float3(1.0f, 1.0f, 1.0f), BufferPacker.PackTwoFloats(Math.Sqrt(0.18333334f), Math.Saturate(Vector.Length(new Float3(1.0f, 1.0f, 1.0f)))));
            // Each fetched program must accept the attribute and uniform slots that its OnDraw
            // branch fills.
            _draw_490eff2f = new GLDrawCall((GLProgram)BundleRegistry.Get(75));
            _draw_d9ae3de0 = new GLDrawCall((GLProgram)BundleRegistry.Get(76));
            _draw_383b0f25 = new GLDrawCall((GLProgram)BundleRegistry.Get(77));
            _draw_c2a0dfe = new GLDrawCall((GLProgram)BundleRegistry.Get(78));
            _draw_6ab6df43 = new GLDrawCall((GLProgram)BundleRegistry.Get(79));
        }


        public TunnelBatch() 
        {
            int maxVerts = 65535;
            ModelMesh mesh = MeshGenerator.CreateCube(new Float3(0.0f, 0.0f, 0.0f), 1f);
            // Integer division keeps the vertex total at or below 65535, so every offset index
            // still fits in the ushort written below.
            cubeCount = maxVerts/mesh.VertexCount;
            int vertCount = cubeCount * mesh.VertexCount;
            int indexCount = cubeCount* mesh.IndexCount;
            SingleBatch = new Batch(vertCount, indexCount, true);
            // Fixed seed, so the random w values come out the same on every construction.
            var rng = new Random(10);
            int cube , index;
            var vertInd = 0;
            for(cube = 0; cube < this.cubeCount; ++cube) {
                for(index = 0; index < mesh.VertexCount; ++index) {
                    SingleBatch.Positions.Write(new Float3(mesh.Positions.GetFloat4(index).X, mesh.Positions.GetFloat4(index).Y, mesh.Positions.GetFloat4(index).Z));
                    SingleBatch.Normals.Write(new Float3(mesh.Normals.GetFloat4(index).X, mesh.Normals.GetFloat4(index).Y, mesh.Normals.GetFloat4(index).Z));
                    SingleBatch.TexCoord0s.Write(new Float2(mesh.TexCoords.GetFloat4(index).X, mesh.TexCoords.GetFloat4(index).Y));
                    
                    // The xyz components carry the cube number. The w value is a fresh random
                    // float for each vertex, so vertices of the same cube get different values.
                    // Unlike GlowBatch, no per-cube position buffer is written here.
                    SingleBatch.Attrib0Buffer.Write(new Float4(cube, cube, cube, rng.NextFloat()));
                }
                for(index = 0; index < mesh.IndexCount; ++index)
                    SingleBatch.Indices.Write((ushort)(mesh.Indices.GetInt(index) + vertInd));
                vertInd += mesh.VertexCount;
            }
            // Last step, so the draw calls and the constant color exist before OnDraw first runs.
            init_DrawCalls();
        }
    }
}
