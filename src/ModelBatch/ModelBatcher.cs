/*
 * Builds one large vertex batch that holds many copies of a cube, then draws it with prebuilt GL
 * programs for whichever scene pass is active. The constructor copies the mesh once per pole into
 * SingleBatch and tags every vertex with its pole number and a grid cell from getCoord. It then
 * calls init_DrawCalls to precompute constant uniforms and create fifteen GLDrawCall objects.
 * OnDraw runs three pass dispatches in a row, and each draws the whole batch with its own world
 * matrix: identity, a 0.5 X/Y scale, then a 0.25 X/Y scale. offsetX, offsetY and the frame time go
 * to every draw as uniforms.
 */
using Uno;
using Uno.Content.Models;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Scenes.Batching;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Lorsara.WowFactory;

namespace ModelBatch
{
	/// <summary>
	/// The scene draws this entity through the OnDraw override. All GPU state lives in the fields
	/// below and is created in the constructor, so an instance can draw only once construction has
	/// finished.
	/// </summary>
	public class ModelBatcher : Entity
	{
		/// <summary>
		/// Holds poleCount copies of the cube: positions, normals, texture coordinates, a
		/// per-vertex Float4 in Attrib0Buffer and 16-bit indices. Every draw in OnDraw binds these
		/// buffers and draws all IndexCount indices, so all copies go out in one call per world
		/// matrix.
		/// </summary>
		Batch SingleBatch;

		/// <summary>
		/// Number of cube copies in SingleBatch. It is set once, to 65535 divided by the mesh
		/// vertex count and rounded down.
		/// </summary>
		int poleCount;

		/// <summary>
		/// Constant uniform shared by the three DiffuseShininessPass draws, set in init_DrawCalls.
		/// It holds white RGB, with a packed pair of floats in W.
		/// </summary>
		Float4 OnDraw_PixelColor_25c08971_9_5_5;

		/// <summary>
		/// World matrix for the second draw block. It scales X and Y by 0.5 and leaves Z unchanged.
		/// </summary>
		Float4x4 OnDraw_ScalingMatrix_25c08e9b_2_43_6;

		/// <summary>
		/// Inverse transpose of the 0.5 scaling, used by the second NormalDepthPass draw. For the
		/// diagonal scale (0.5, 0.5, 1) this works out to scale (2, 2, 1).
		/// </summary>
		Float4x4 OnDraw_WorldInverseTranspose_25c08efc_2_49_12;

		/// <summary>
		/// World matrix for the third draw block. It scales X and Y by 0.25 and leaves Z unchanged.
		/// </summary>
		Float4x4 OnDraw_ScalingMatrix_39c3bcee_2_43_6;

		/// <summary>
		/// Inverse transpose of the 0.25 scaling for the third NormalDepthPass draw. The inverse of
		/// scale (0.25, 0.25, 1) is scale (4, 4, 1), and the transpose leaves a diagonal matrix
		/// unchanged.
		/// </summary>
		Float4x4 OnDraw_WorldInverseTranspose_1e86abd1_2_49_12;

		/// <summary>
		/// Each GLDrawCall field is bound in init_DrawCalls to the program BundleRegistry returns
		/// for a fixed id. The Attrib and Uniform slot numbers that OnDraw uses with each field
		/// must match that program's inputs.
		/// </summary>
		GLDrawCall _draw_25c08971;

		GLDrawCall _draw_25c08a18;

		GLDrawCall _draw_25c08a37;

		GLDrawCall _draw_25c089d6;

		GLDrawCall _draw_25c089f5;

		GLDrawCall _draw_25c08e9b;

		GLDrawCall _draw_25c08efc;

		GLDrawCall _draw_fce05f9c;

		GLDrawCall _draw_4a9940d7;

		GLDrawCall _draw_ec0c6f92;

		GLDrawCall _draw_39c3bcee;

		GLDrawCall _draw_1e86abd1;

		GLDrawCall _draw_6c3f8d0c;

		GLDrawCall _draw_db2bbc7;

		GLDrawCall _draw_5b6b9d02;

		float _offsetX;
		/// <summary>
		/// OnDraw reads this on every draw and sends it as a uniform to all fifteen programs.
		/// Setting it takes effect from the next OnDraw, and the batch is not rebuilt.
		/// </summary>
		public float offsetX
		{
			get { return _offsetX; }
			set { _offsetX = value; }
		}

		float _offsetY;
		/// <summary>
		/// Sent on every draw in the uniform slot right after offsetX, with the same next-draw
		/// timing.
		/// </summary>
		public float offsetY
		{
			get { return _offsetY; }
			set { _offsetY = value; }
		}

		/// <summary>
		/// Maps a pole number to a cell in a grid 50 wide. X is the remainder modulo 50, and Y is
		/// the rounded-up quotient minus one. Tile 7 gives (7, 0), and tile 51 gives X = 1, Y =
		/// ceil(1.02) - 1 = 1. A remainder of zero becomes 1, so tile 50 gives (1, 0) and tile 0
		/// gives (1, -1).
		/// </summary>
		Float2 getCoord(int tile)
		{
			Float2 res;
			res.X = tile % 50;
			// The cast makes the division floating point, so Ceil sees the fraction and can round
			// up. Integer division would drop the fraction first, and Ceil would change nothing.
			res.Y = Math.Ceil((float)tile / 50) - 1;
			if (res.X == 0) res.X = 1;
			return res;
		}

		/// <summary>
		/// Dispatches on the active pass type three times in a row, one block per world matrix, so
		/// a matching pass draws the batch three times. Within a block the checks are exclusive and
		/// ordered, and the first matching type wins. EmissivePass reaches no draw, and neither
		/// does any pass type not listed.
		/// </summary>
		protected override void OnDraw()
		{
			if (Context.Pass is DiffuseShininessPass)
			{
				// Every branch follows the same order: set LineWidth, call Use, bind attributes,
				// set uniforms, then call Draw with the batch's full index count and index buffer.
				_draw_25c08971.LineWidth = 1.0f;
				_draw_25c08971.Use();
				// In every program, slot 0 takes positions and slot 1 takes the per-pole Float4
				// written in the constructor.
				_draw_25c08971.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_25c08971.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_25c08971.Uniform(2, offsetX);
				_draw_25c08971.Uniform(3, offsetY);
				// The application frame time is cast to float and sent on every draw.
				_draw_25c08971.Uniform(4, (float)Uno.Application.Current.FrameTime);
				// The world matrix is multiplied by the camera's view-projection. Here the world
				// matrix is identity; the later blocks use a scaling matrix in its place.
				_draw_25c08971.Uniform(5, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection));
				_draw_25c08971.Uniform(6, OnDraw_PixelColor_25c08971_9_5_5);
				_draw_25c08971.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (Context.Pass is NormalDepthPass)
			{
				_draw_25c08a18.LineWidth = 1.0f;
				_draw_25c08a18.Use();
				_draw_25c08a18.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_25c08a18.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				// Only the NormalDepthPass programs take normals, in slot 2. This shifts their
				// offset, time and later uniforms up by one slot compared with the other passes.
				_draw_25c08a18.Attrib(2, SingleBatch.Normals.DataType, SingleBatch.Normals.VertexBuffer, SingleBatch.Normals.StrideInBytes, 0);
				_draw_25c08a18.Uniform(3, offsetX);
				_draw_25c08a18.Uniform(4, offsetY);
				_draw_25c08a18.Uniform(5, (float)Uno.Application.Current.FrameTime);
				// The first three rows of the view matrix, cut to X, Y and Z, form its upper-left
				// 3x3. It goes to slot 6 as a Float3x3.
				Float4 viewRow0 = Context.Camera.Frustum.View[0];
				Float4 viewRow1 = Context.Camera.Frustum.View[1];
				Float4 viewRow2 = Context.Camera.Frustum.View[2];
				_draw_25c08a18.Uniform(6, new Float3x3(new Float3(viewRow0.X, viewRow0.Y, viewRow0.Z), new Float3(viewRow1.X, viewRow1.Y, viewRow1.Z), new Float3(viewRow2.X, viewRow2.Y, viewRow2.Z)));
				_draw_25c08a18.Uniform(7, Context.Camera.Frustum.ZNear);
				// Depth range, computed as ZFar minus ZNear. With ZNear 0.1 and ZFar 100 this
				// sends 99.9.
				_draw_25c08a18.Uniform(8, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
				_draw_25c08a18.Uniform(9, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection));
				_draw_25c08a18.Uniform(10, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.View));
				// Normal matrix for the identity world, computed on each draw; it comes out as
				// identity. The other two blocks use values precomputed in init_DrawCalls instead.
				_draw_25c08a18.Uniform(11, Matrix.Transpose(Matrix.Invert(Float4x4.Identity)));
				_draw_25c08a18.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (Context.Pass is Lorsara.WowFactory.DepthPass)
			{
				// The qualified Lorsara.WowFactory.DepthPass is tested before
				// Uno.Scenes.DepthPass. It gets near-plane and depth-range uniforms plus view and
				// view-projection, but no normals.
				_draw_25c08a37.LineWidth = 1.0f;
				_draw_25c08a37.Use();
				_draw_25c08a37.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_25c08a37.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_25c08a37.Uniform(2, offsetX);
				_draw_25c08a37.Uniform(3, offsetY);
				_draw_25c08a37.Uniform(4, (float)Uno.Application.Current.FrameTime);
				_draw_25c08a37.Uniform(5, Context.Camera.Frustum.ZNear);
				_draw_25c08a37.Uniform(6, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
				_draw_25c08a37.Uniform(7, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection));
				_draw_25c08a37.Uniform(8, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.View));
				_draw_25c08a37.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (!(Context.Pass is EmissivePass))
			{
				// Reached for every pass not matched above except EmissivePass. Only
				// Uno.Scenes.DepthPass and DefaultPass draw in this branch.
				if (Context.Pass is Uno.Scenes.DepthPass)
				{
					// All four colour writes are turned off, so this draw changes only the depth
					// buffer.
					_draw_25c089d6.WriteRed = false;
					_draw_25c089d6.WriteGreen = false;
					_draw_25c089d6.WriteBlue = false;
					_draw_25c089d6.WriteAlpha = false;
					_draw_25c089d6.LineWidth = 1.0f;
					_draw_25c089d6.Use();
					_draw_25c089d6.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
					_draw_25c089d6.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
					_draw_25c089d6.Uniform(2, offsetX);
					_draw_25c089d6.Uniform(3, offsetY);
					_draw_25c089d6.Uniform(4, (float)Uno.Application.Current.FrameTime);
					_draw_25c089d6.Uniform(5, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection));
					_draw_25c089d6.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
				}
				else if (Context.Pass is DefaultPass)
				{
					_draw_25c089f5.LineWidth = 1.0f;
					_draw_25c089f5.Use();
					_draw_25c089f5.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
					_draw_25c089f5.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
					_draw_25c089f5.Uniform(2, offsetX);
					_draw_25c089f5.Uniform(3, offsetY);
					_draw_25c089f5.Uniform(4, (float)Uno.Application.Current.FrameTime);
					_draw_25c089f5.Uniform(5, Matrix.Mul(Float4x4.Identity, Context.Camera.Frustum.ViewProjection));
					_draw_25c089f5.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
				}
			}
			// Second block: the same dispatch, but with the 0.5 X/Y scaling as world matrix and
			// the programs from ids 86 to 90.
			if (Context.Pass is DiffuseShininessPass)
			{
				_draw_25c08e9b.LineWidth = 1.0f;
				_draw_25c08e9b.Use();
				_draw_25c08e9b.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_25c08e9b.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_25c08e9b.Uniform(2, offsetX);
				_draw_25c08e9b.Uniform(3, offsetY);
				_draw_25c08e9b.Uniform(4, (float)Uno.Application.Current.FrameTime);
				// The scaling matrix is applied before view-projection, so each cube shrinks in X
				// and Y around the origin of its own batch space.
				_draw_25c08e9b.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.ViewProjection));
				_draw_25c08e9b.Uniform(6, OnDraw_PixelColor_25c08971_9_5_5);
				_draw_25c08e9b.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (Context.Pass is NormalDepthPass)
			{
				_draw_25c08efc.LineWidth = 1.0f;
				_draw_25c08efc.Use();
				_draw_25c08efc.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_25c08efc.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_25c08efc.Attrib(2, SingleBatch.Normals.DataType, SingleBatch.Normals.VertexBuffer, SingleBatch.Normals.StrideInBytes, 0);
				_draw_25c08efc.Uniform(3, offsetX);
				_draw_25c08efc.Uniform(4, offsetY);
				_draw_25c08efc.Uniform(5, (float)Uno.Application.Current.FrameTime);
				Float4 viewRow0 = Context.Camera.Frustum.View[0];
				Float4 viewRow1 = Context.Camera.Frustum.View[1];
				Float4 viewRow2 = Context.Camera.Frustum.View[2];
				_draw_25c08efc.Uniform(6, new Float3x3(new Float3(viewRow0.X, viewRow0.Y, viewRow0.Z), new Float3(viewRow1.X, viewRow1.Y, viewRow1.Z), new Float3(viewRow2.X, viewRow2.Y, viewRow2.Z)));
				_draw_25c08efc.Uniform(7, Context.Camera.Frustum.ZNear);
				_draw_25c08efc.Uniform(8, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
				_draw_25c08efc.Uniform(9, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.ViewProjection));
				_draw_25c08efc.Uniform(10, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.View));
				// Uses the precomputed inverse transpose of the 0.5 scaling, which scales normals
				// by (2, 2, 1), instead of computing it inline as the first block does.
				_draw_25c08efc.Uniform(11, OnDraw_WorldInverseTranspose_25c08efc_2_49_12);
				_draw_25c08efc.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (Context.Pass is Lorsara.WowFactory.DepthPass)
			{
				_draw_fce05f9c.LineWidth = 1.0f;
				_draw_fce05f9c.Use();
				_draw_fce05f9c.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_fce05f9c.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_fce05f9c.Uniform(2, offsetX);
				_draw_fce05f9c.Uniform(3, offsetY);
				_draw_fce05f9c.Uniform(4, (float)Uno.Application.Current.FrameTime);
				_draw_fce05f9c.Uniform(5, Context.Camera.Frustum.ZNear);
				_draw_fce05f9c.Uniform(6, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
				// The view-projection and view matrices both get the same scaling as world matrix,
				// so depth and position stay consistent in this pass.
				_draw_fce05f9c.Uniform(7, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.ViewProjection));
				_draw_fce05f9c.Uniform(8, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.View));
				_draw_fce05f9c.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (!(Context.Pass is EmissivePass))
			{
				if (Context.Pass is Uno.Scenes.DepthPass)
				{
					_draw_4a9940d7.WriteRed = false;
					_draw_4a9940d7.WriteGreen = false;
					_draw_4a9940d7.WriteBlue = false;
					_draw_4a9940d7.WriteAlpha = false;
					_draw_4a9940d7.LineWidth = 1.0f;
					_draw_4a9940d7.Use();
					_draw_4a9940d7.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
					_draw_4a9940d7.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
					_draw_4a9940d7.Uniform(2, offsetX);
					_draw_4a9940d7.Uniform(3, offsetY);
					_draw_4a9940d7.Uniform(4, (float)Uno.Application.Current.FrameTime);
					_draw_4a9940d7.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.ViewProjection));
					_draw_4a9940d7.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
				}
				else if (Context.Pass is DefaultPass)
				{
					_draw_ec0c6f92.LineWidth = 1.0f;
					_draw_ec0c6f92.Use();
					_draw_ec0c6f92.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
					_draw_ec0c6f92.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
					_draw_ec0c6f92.Uniform(2, offsetX);
					_draw_ec0c6f92.Uniform(3, offsetY);
					_draw_ec0c6f92.Uniform(4, (float)Uno.Application.Current.FrameTime);
					_draw_ec0c6f92.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_25c08e9b_2_43_6, Context.Camera.Frustum.ViewProjection));
					_draw_ec0c6f92.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
				}
			}
			// Third block: the world matrix is the 0.25 X/Y scaling, and the programs come from
			// ids 91 to 95. The uniform layout matches the first two blocks.
			if (Context.Pass is DiffuseShininessPass)
			{
				_draw_39c3bcee.LineWidth = 1.0f;
				_draw_39c3bcee.Use();
				_draw_39c3bcee.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_39c3bcee.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_39c3bcee.Uniform(2, offsetX);
				_draw_39c3bcee.Uniform(3, offsetY);
				_draw_39c3bcee.Uniform(4, (float)Uno.Application.Current.FrameTime);
				_draw_39c3bcee.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.ViewProjection));
				_draw_39c3bcee.Uniform(6, OnDraw_PixelColor_25c08971_9_5_5);
				_draw_39c3bcee.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (Context.Pass is NormalDepthPass)
			{
				_draw_1e86abd1.LineWidth = 1.0f;
				_draw_1e86abd1.Use();
				_draw_1e86abd1.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_1e86abd1.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_1e86abd1.Attrib(2, SingleBatch.Normals.DataType, SingleBatch.Normals.VertexBuffer, SingleBatch.Normals.StrideInBytes, 0);
				_draw_1e86abd1.Uniform(3, offsetX);
				_draw_1e86abd1.Uniform(4, offsetY);
				_draw_1e86abd1.Uniform(5, (float)Uno.Application.Current.FrameTime);
				Float4 viewRow0 = Context.Camera.Frustum.View[0];
				Float4 viewRow1 = Context.Camera.Frustum.View[1];
				Float4 viewRow2 = Context.Camera.Frustum.View[2];
				_draw_1e86abd1.Uniform(6, new Float3x3(new Float3(viewRow0.X, viewRow0.Y, viewRow0.Z), new Float3(viewRow1.X, viewRow1.Y, viewRow1.Z), new Float3(viewRow2.X, viewRow2.Y, viewRow2.Z)));
				_draw_1e86abd1.Uniform(7, Context.Camera.Frustum.ZNear);
				_draw_1e86abd1.Uniform(8, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
				_draw_1e86abd1.Uniform(9, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.ViewProjection));
				_draw_1e86abd1.Uniform(10, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.View));
				// Normal matrix for the 0.25 scaling, precomputed as scale (4, 4, 1).
				_draw_1e86abd1.Uniform(11, OnDraw_WorldInverseTranspose_1e86abd1_2_49_12);
				_draw_1e86abd1.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (Context.Pass is Lorsara.WowFactory.DepthPass)
			{
				_draw_6c3f8d0c.LineWidth = 1.0f;
				_draw_6c3f8d0c.Use();
				_draw_6c3f8d0c.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
				_draw_6c3f8d0c.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
				_draw_6c3f8d0c.Uniform(2, offsetX);
				_draw_6c3f8d0c.Uniform(3, offsetY);
				_draw_6c3f8d0c.Uniform(4, (float)Uno.Application.Current.FrameTime);
				_draw_6c3f8d0c.Uniform(5, Context.Camera.Frustum.ZNear);
				_draw_6c3f8d0c.Uniform(6, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
				_draw_6c3f8d0c.Uniform(7, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.ViewProjection));
				_draw_6c3f8d0c.Uniform(8, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.View));
				_draw_6c3f8d0c.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
			}
			else if (!(Context.Pass is EmissivePass))
			{
				if (Context.Pass is Uno.Scenes.DepthPass)
				{
					// Colour writes are off here as well, so this depth-only draw leaves colour
					// untouched.
					_draw_db2bbc7.WriteRed = false;
					_draw_db2bbc7.WriteGreen = false;
					_draw_db2bbc7.WriteBlue = false;
					_draw_db2bbc7.WriteAlpha = false;
					_draw_db2bbc7.LineWidth = 1.0f;
					_draw_db2bbc7.Use();
					_draw_db2bbc7.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
					_draw_db2bbc7.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
					_draw_db2bbc7.Uniform(2, offsetX);
					_draw_db2bbc7.Uniform(3, offsetY);
					_draw_db2bbc7.Uniform(4, (float)Uno.Application.Current.FrameTime);
					_draw_db2bbc7.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.ViewProjection));
					_draw_db2bbc7.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
				}
				else if (Context.Pass is DefaultPass)
				{
					_draw_5b6b9d02.LineWidth = 1.0f;
					_draw_5b6b9d02.Use();
					_draw_5b6b9d02.Attrib(0, SingleBatch.Positions.DataType, SingleBatch.Positions.VertexBuffer, SingleBatch.Positions.StrideInBytes, 0);
					_draw_5b6b9d02.Attrib(1, SingleBatch.Attrib0Buffer.DataType, SingleBatch.Attrib0Buffer.VertexBuffer, SingleBatch.Attrib0Buffer.StrideInBytes, 0);
					_draw_5b6b9d02.Uniform(2, offsetX);
					_draw_5b6b9d02.Uniform(3, offsetY);
					_draw_5b6b9d02.Uniform(4, (float)Uno.Application.Current.FrameTime);
					_draw_5b6b9d02.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_39c3bcee_2_43_6, Context.Camera.Frustum.ViewProjection));
					_draw_5b6b9d02.Draw(SingleBatch.IndexCount, SingleBatch.Indices.DataType, SingleBatch.Indices.IndexBuffer);
				}
			}
		}

		/// <summary>
		/// Must run before the first OnDraw, because it fills every constant uniform field and
		/// every draw-call field that OnDraw reads. Each scaling matrix is built once into a
		/// temporary and used both for its world field and for its inverse transpose.
		/// </summary>
		void init_DrawCalls()
		{
			// BufferPacker packs two floats into the alpha channel. The second is the length of
			// (1, 1, 1), about 1.732, which Saturate clamps to 1.
			OnDraw_PixelColor_25c08971_9_5_5 = new Float4(new Float3(1.0f), BufferPacker.PackTwoFloats(Math.Sqrt(0.18333334f), Math.Saturate(Vector.Length(new Float3(1.0f)))));
			var tmp_OnDraw_ScalingMatrix_25c08e9b_2_43_6 = Matrix.Scaling(new Float3(0.5f, 0.5f, 1.0f));
			OnDraw_ScalingMatrix_25c08e9b_2_43_6 = tmp_OnDraw_ScalingMatrix_25c08e9b_2_43_6;
			OnDraw_WorldInverseTranspose_25c08efc_2_49_12 = Matrix.Transpose(Matrix.Invert(tmp_OnDraw_ScalingMatrix_25c08e9b_2_43_6));
			var tmp_OnDraw_ScalingMatrix_39c3bcee_2_43_6 = Matrix.Scaling(new Float3(0.25f, 0.25f, 1.0f));
			OnDraw_ScalingMatrix_39c3bcee_2_43_6 = tmp_OnDraw_ScalingMatrix_39c3bcee_2_43_6;
			OnDraw_WorldInverseTranspose_1e86abd1_2_49_12 = Matrix.Transpose(Matrix.Invert(tmp_OnDraw_ScalingMatrix_39c3bcee_2_43_6));
			// Programs come from BundleRegistry by the fixed ids 81 to 95 and are cast to
			// GLProgram. Each id goes to the field whose slot layout OnDraw relies on, so changing
			// an id changes which program a branch feeds.
			_draw_25c08971 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(81));
			_draw_25c08a18 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(82));
			_draw_25c08a37 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(83));
			_draw_25c089d6 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(84));
			_draw_25c089f5 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(85));
			_draw_25c08e9b = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(86));
			_draw_25c08efc = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(87));
			_draw_fce05f9c = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(88));
			_draw_4a9940d7 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(89));
			_draw_ec0c6f92 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(90));
			_draw_39c3bcee = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(91));
			_draw_1e86abd1 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(92));
			_draw_6c3f8d0c = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(93));
			_draw_db2bbc7 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(94));
			_draw_5b6b9d02 = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(95));
		}

		/// <summary>
		/// Fills SingleBatch with as many cube copies as 16-bit indices allow, then creates the
		/// draw calls.
		/// </summary>
		public ModelBatcher()
		{

			// Vertex cap for the batch: 65535 is the largest value a ushort can hold, and indices
			// are written as ushort below.
			int batchSize = 65535;

			ModelMesh mesh = MeshGenerator.CreateCube(new Float3(0f), 1f);

			// Integer division rounds down so that all copies fit under the cap. A mesh of 24
			// vertices would give 65535 / 24 = 2730 poles and 65520 vertices in total.
			poleCount = batchSize / mesh.VertexCount;
			int totalVertexCount = poleCount * mesh.VertexCount;
			int totalIndexCount = poleCount * mesh.IndexCount;
			// The batch is sized exactly for all copies before any write. The loops below then
			// fill its buffers in sequence, one pole after another.
			SingleBatch = new Batch(totalVertexCount, totalIndexCount, true);
			int vertexIndex = 0;
			for (int pole = 0; pole < poleCount; pole++)
			{
				// Read data from source mesh and write it to the batch:
				for (int v = 0; v < mesh.VertexCount; v++)
				{
					// Each source attribute is read as a Float4 and cut to the width the batch
					// buffer stores: three components for positions and normals, two for texture
					// coordinates.
					Float4 position = mesh.Positions.GetFloat4(v);
					SingleBatch.Positions.Write(new Float3(position.X, position.Y, position.Z));
					Float4 normal = mesh.Normals.GetFloat4(v);
					SingleBatch.Normals.Write(new Float3(normal.X, normal.Y, normal.Z));
					Float4 texCoord = mesh.TexCoords.GetFloat4(v);
					SingleBatch.TexCoord0s.Write(new Float2(texCoord.X, texCoord.Y));
					// Every vertex of a pole gets the same value: the pole number twice, then its
					// grid cell from getCoord. For pole 51 this is (51, 51, 1, 1).
					SingleBatch.Attrib0Buffer.Write(new Float4(pole, pole, getCoord(pole)));
				}
				for (int i = 0; i < mesh.IndexCount; i++)
					SingleBatch.Indices.Write((ushort)(mesh.Indices.GetInt(i) + vertexIndex));
				// Advances the base by one mesh after each copy, so pole 2 of a 24-vertex mesh
				// starts at vertex 48.
				vertexIndex += mesh.VertexCount;
			}
			// Called last, after the batch is filled. OnDraw needs both the batch and the draw
			// calls in place.
			init_DrawCalls();
		}
	}

}
