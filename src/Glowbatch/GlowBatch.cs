/*
 * Builds one static vertex and index batch that holds as many copies of a unit cube as 16-bit
 * indices allow, then draws all of them each frame with one call to one shader program. The
 * constructor fills the batch once. It tags each vertex with its cube number and random values,
 * then creates the draw call that OnDraw needs. OnDraw passes the batch buffers and the editable
 * properties below to that program as attributes and uniforms.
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

namespace Glowbatch
{
    public class GlowBatch: Entity
    {
        /// <summary>
        /// Holds the geometry for every cube. It is filled once in the constructor and afterwards
        /// only read by OnDraw.
        /// </summary>
        Batch SingleBatch;
        /// <summary>
        /// Number of cubes packed into SingleBatch, set by the 65535-vertex limit in the
        /// constructor.
        /// </summary>
        int cubeCount;
        
        /// <summary>
        /// Range attributes mark the intended editor range; the setters store any value without
        /// clamping it.
        /// </summary>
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

        float _RandSeed;
        public float RandSeed
        {
            get{ return this._RandSeed; }
            set { _RandSeed = value; }
        }

        [Color]
        Float3 _GlowColor;
        [Color]
        public Float3 GlowColor
        {
            [Color]
            get{ return this._GlowColor; }
            [Color]
            set { _GlowColor = value; }
        }
        [Color]
        Float3 _NoColor;
        [Color]
        public Float3 NoColor
        {
            [Color]
            get{ return this._NoColor; }
            [Color]
            set { _NoColor = value; }
        }
        
        float _CubeScale;
        public float CubeScale
        {
            get{ return this._CubeScale; }
            set { _CubeScale = value; }
        }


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

        protected override void OnDraw()
        {
            // RandSeed is truncated to int before seeding, so for a given seed iRand comes out the
            // same every frame; 3.9 and 3.1 both seed with 3.
            var rndI = new Random((int)RandSeed); int iRand = rndI.NextInt(0, 10); _draw_102d647e.LineWidth  = 1f;
            // Slot numbers must match the layout of the program fetched in init_DrawCalls. The
            // model matrix is the identity, so slot 15 receives the camera ViewProjection
            // unchanged, and slot 16 (transpose of the inverse) is also the identity.
            _draw_102d647e
                .Const( 0, iRand)
                .Use()
                .Attrib(1, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0)
                .Attrib(2, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0)
                .Attrib(3, SingleBatch.Normals.DataType, SingleBatch.Normals.VertexBuffer, SingleBatch.Normals.StrideInBytes, 0)
                .Uniform( 4, CubeScale)
                .Uniform( 5, (float)Application.Current.FrameTime)
                .Uniform( 6, Amp)
                .Uniform( 7, Freq)
                .Uniform( 8, Const4)
                .Uniform( 9, Const1)
                .Uniform( 10, Const2)
                .Uniform( 11, Const3)
                .Uniform( 12, NoColor)
                .Uniform( 13, GlowColor)
                .Uniform( 14, Context.Camera.Transform.AbsolutePosition)
                .Uniform( 15, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection))
                .Uniform( 16, Matrix.Transpose(Matrix.Invert(Float4x4.Identity)))
                .Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
        }
        /// <summary>
        /// Must be created by init_DrawCalls before the first OnDraw.
        /// </summary>
        GLDrawCall _draw_102d647e;
        
        void init_DrawCalls()
        {
            _draw_102d647e = new GLDrawCall((GLProgram)BundleRegistry.Get(80));
        }


        public GlowBatch() 
        {
            int maxVerts = 65535;
            ModelMesh mesh = MeshGenerator.CreateCube(new Float3(0.0f, 0.0f, 0.0f), 1f);
            // Integer division keeps the total vertex count at or below 65535, so every index
            // still fits in the ushort written below; with a 24-vertex mesh this gives 2730 cubes
            // and 65520 vertices.
            cubeCount = maxVerts/mesh.VertexCount;
            int vertCount = cubeCount * mesh.VertexCount;
            int indexCount = cubeCount* mesh.IndexCount;
            SingleBatch = new Batch(vertCount, indexCount, true);
            // The fixed seed 10 gives the same cube positions and random attributes on every
            // construction.
            var rng = new Random(10);
            int cube , index;
            var vertInd = 0;
            for(cube = 0; cube < this.cubeCount; ++cube) {
                // Drawn once per cube, so all vertices of one cube share this position in
                // Attrib1Buffer.
                var pos = rng.NextFloat3();
                for(index = 0; index < mesh.VertexCount; ++index) {
                    SingleBatch.Positions.Write(new Float3(mesh.Positions.GetFloat4(index).X, mesh.Positions.GetFloat4(index).Y, mesh.Positions.GetFloat4(index).Z));
                    SingleBatch.Normals.Write(new Float3(mesh.Normals.GetFloat4(index).X, mesh.Normals.GetFloat4(index).Y, mesh.Normals.GetFloat4(index).Z));
                    SingleBatch.TexCoord0s.Write(new Float2(mesh.TexCoords.GetFloat4(index).X, mesh.TexCoords.GetFloat4(index).Y));
                    
                    // The xyz components carry the cube number. The w value is drawn inside the
                    // vertex loop, so it differs between vertices of the same cube, and these
                    // draws are interleaved with the per-cube NextFloat3 calls on the same
                    // generator.
                    SingleBatch.Attrib0Buffer.Write(new Float4(cube, cube, cube, rng.NextInt(0, 10)));                    
                    SingleBatch.Attrib1Buffer.Write(new Float4(pos, 1f));
                }
                for(index = 0; index < mesh.IndexCount; ++index)
                    SingleBatch.Indices.Write((ushort)(mesh.Indices.GetInt(index) + vertInd));
                vertInd += mesh.VertexCount;
            }
            // Runs last so the draw call exists before OnDraw can use it.
            init_DrawCalls();
        }
    }
}
