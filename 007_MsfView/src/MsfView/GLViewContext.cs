/*
 * Holds per-view OpenGL state for a GLControl. Begin makes the control current, loads the shared
 * shader set and one shared vertex buffer once per process, creates this instance's three draw
 * formats over that buffer, then binds the buffer and resets defaults. Between Begin and End,
 * callers pick a shader and draw format and upload projection, model-view, color and lighting
 * through fixed uniform locations. The shaders and buffer are static and counted across instances,
 * so only the last Dispose frees them and a later Begin reloads them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Drawing;

using OpenTK.Graphics.OpenGL4;
using OpenTK;
using MsfView.OpenGL;



namespace MsfView
{
	public class GLViewContext : IDisposable
	{
		public const int UniLoc_Projection		= 20;
		public const int UniLoc_ModelView		= 21;
		public const int UniLoc_Color			= 22;


		/// <summary>
		/// Shares location 20 with UniLoc_Projection, so which one a value reaches depends on the
		/// shader bound when it is set.
		/// </summary>
		public const int UniLoc_FlipParam		= 20; // for screen



		public const int UniLoc_LightPos		= 23;
		public const int UniLoc_AmbientStrength = 24;



		/// <summary>
		/// 10 × 1024 × 1024 = 10,485,760 bytes, the fixed size of the shared buffer created in
		/// Begin.
		/// </summary>
		internal const int BufferSize = 1024 * 1024 * 10;

		public GLViewContext()
		{
			// Constructing loads nothing, since GL work waits for Begin. The count is what lets
			// Dispose free the static resources only when it returns to zero.
			Instances++;
		}


		static int Instances;
		/// <summary>
		/// Cleared by the last Dispose, so the next Begin recreates shaders and buffer.
		/// </summary>
		static bool IsLoaded;

		bool _disposedValue = false;

		static GLBuffer _Buffer;
		static GLShaders _Shader;

		GLDrawFormat _DrawFormatXyz;
		GLDrawFormat _DrawFormatColor;
		GLDrawFormat _DrawFormatTexture;
		readonly GLDrawFormats _DrawFormats = new GLDrawFormats();
		object _Tag;


		public static GLBuffer Buffer
		{
			get => _Buffer;
			private set => _Buffer = value;
		}
		public static GLShaders Shaders
		{
			get => _Shader;
			private set => _Shader = value;
		}

		public GLDrawFormat DrawFormatXyz
		{
			get => _DrawFormatXyz;
			private set => _DrawFormatXyz = value;
		}

		public GLDrawFormat DrawFormatColor
		{
			get => _DrawFormatColor;
			private set => _DrawFormatColor = value;
		}

		public GLDrawFormat DrawFormatTexture
		{
			get => _DrawFormatTexture;
			private set => _DrawFormatTexture = value;
		}

		public GLDrawFormats DrawFormats
		{
			get => _DrawFormats;
		}

		public object Tag
		{
			get => _Tag;
			set => _Tag = value;
		}




		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void SetViewport(Point origin, int width, int height)
		{
			GL.Viewport(origin.X, origin.Y, width, height);
		}

		public void SetCamera(Camera camera)
		{
			// The viewport covers the whole camera view. The projection goes to the currently
			// bound program, so a shader must be set first.
			GL.Viewport(0, 0, camera.View.Width, camera.View.Height);
			SetMatrix(UniLoc_Projection, camera.Projection);
		}

		public void SetOffset(Camera camera, in BatchConfig offset)
		{
			// Subtracting in double before casting keeps coordinates small near the camera. For
			// example, offset (10,5,0) with center (8,5,0) gives translation (2,0,0).
			OpenTK.Matrix4 modelview = OpenTK.Matrix4.CreateTranslation(
				(float)(offset.X - camera.Center.X),
				(float)(offset.Y - camera.Center.Y),
				(float)(offset.Z - camera.Center.Z));

			GL.UniformMatrix4(UniLoc_ModelView, false, ref modelview);
		}

		public void SetModelView(Matrix4 matrix)
		{
			SetMatrix(UniLoc_ModelView, matrix);
		}

		public void SetMatrix(int location, Matrix4 matrix)
		{
			OpenTK.Matrix4 m = new OpenTK.Matrix4();
			// Each element is cast to float one by one. Passing false uploads the matrix without
			// transposing.
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					m[i, j] = (float)matrix[i, j];
				}
			}
			GL.UniformMatrix4(location, false, ref m);
		}

		public void SetColor(Color color)
		{
			// Channels scale from 0–255 to 0–1, so R=255 and G=128 become 1.0 and about 0.502.
			// Alpha is always 1 and Color.A is ignored.
			GL.Uniform4(UniLoc_Color, color.R / 255.0f, color.G / 255f, color.B / 255f, 1.0f);
		}
		public void SetColor(float r, float g, float b)
		{
			GL.Uniform4(UniLoc_Color, r, g, b, 1.0f);
		}
		public void SetColor(int location, Color color)
		{
			GL.Uniform4(location, color.R / 255.0f, color.G / 255f, color.B / 255f, 1.0f);
		}

		public void SetLightPosition(in Vertex lightPos)
		{
			GL.Uniform3(UniLoc_LightPos, lightPos.X, lightPos.Y, lightPos.Z);
		}
		public void SetAmbientStrength(float ambientStrength)
		{
			GL.Uniform1(UniLoc_AmbientStrength, ambientStrength);
		}




		public void SetShader(string shaderName)
		{
			Shaders.Bind(shaderName);
		}

		public void SetShader(GLViewPresetShader presetShader)
		{
			// Maps each preset to a shader name registered in Begin. Any other value throws.
			switch (presetShader)
			{
				case GLViewPresetShader.Basic:
					SetShader(ST.GLViewShaderBasic);
					break;
				case GLViewPresetShader.Normal:
					SetShader(ST.GLViewShaderNormal);
					break;
				case GLViewPresetShader.SingleColor:
					SetShader(ST.GLViewShaderSingleColor);
					break;
				case GLViewPresetShader.SingleColorNormal:
					SetShader(ST.GLViewShaderSingleColorNormal);
					break;
				case GLViewPresetShader.Texture:
					SetShader(ST.GLViewShaderTexture);
					break;
				case GLViewPresetShader.ScreenTexture:
					SetShader(ST.GLViewShaderScreenTexture);
					break;
				case GLViewPresetShader.Test:
					SetShader(ST.GLViewShaderTest);
					break;
				default:
					throw new InvalidEnumArgumentException(ST.GLViewShaderNotFound);
			}
		}



		public void SetDrawFormat(GLViewPresetFormat presetFormat)
		{
			// These formats are null until Begin creates them, so Begin must run first.
			switch (presetFormat)
			{
				case GLViewPresetFormat.Xyz:
					DrawFormatXyz.Bind();
					break;
				case GLViewPresetFormat.XyzRgba:
					DrawFormatColor.Bind();
					break;
				case GLViewPresetFormat.Texture:
					DrawFormatTexture.Bind();
					break;
				default:
					throw new InvalidEnumArgumentException(ST.GLViewDrawFormatNotFound);
			}
		}

		/// <summary>
		/// Shaderをxyz
		/// </summary>
		public void Reset(Camera camera)
		{
			// Restores defaults: depth test off, 1-pixel points and lines, and the single-color
			// shader with xyz format. Begin passes null because no camera is known yet. With a
			// camera, a zero offset leaves the model-view as a pure recentering on the camera.
			GL.Disable(EnableCap.DepthTest);
			GL.PointSize(1.0f);
			GL.LineWidth(1.0f);
			SetShader(GLViewPresetShader.SingleColor);
			SetDrawFormat(GLViewPresetFormat.Xyz);
			if (camera != null)
			{
				SetCamera(camera);
				SetOffset(camera, BatchConfig.Zero);
			}
		}


		public void Begin(GLControl glControl)
		{
			// Must come first so shader and buffer creation target this control's GL context.
			glControl.MakeCurrent();
			if (IsLoaded == false)
			{
				Shaders = new GLShaders();
				Shaders.Add(ST.GLViewShaderBasic, GetManifestText(ST.GLViewShaderBasicVert), GetManifestText(ST.GLViewShaderBasicFrag));
				Shaders.Add(ST.GLViewShaderNormal, GetManifestText(ST.GLViewShaderNormalVert), GetManifestText(ST.GLViewShaderNormalFrag));
				// Several programs reuse another's fragment source, such as the basic and normal
				// fragments.
				Shaders.Add(ST.GLViewShaderSingleColor, GetManifestText(ST.GLViewShaderSingleColorVert), GetManifestText(ST.GLViewShaderBasicFrag));
				Shaders.Add(ST.GLViewShaderSingleColorNormal, GetManifestText(ST.GLViewShaderSingleColorNormalVert), GetManifestText(ST.GLViewShaderNormalFrag));
				Shaders.Add(ST.GLViewShaderTexture, GetManifestText(ST.GLViewShaderTextureVert), GetManifestText(ST.GLViewShaderTextureFrag));
				Shaders.Add(ST.GLViewShaderScreenTexture, GetManifestText(ST.GLViewShaderScreenTextureVert), GetManifestText(ST.GLViewShaderTextureFrag));
				Shaders.Add(ST.GLViewShaderTest, GetManifestText(ST.GLViewShaderTestVert), GetManifestText(ST.GLViewShaderTestFrag));
				Buffer = new GLBuffer(BufferTarget.ArrayBuffer);
				Buffer.Create(BufferSize, BufferStorageFlags.DynamicStorageBit);
				IsLoaded = true;
			}

			if (DrawFormatXyz == null)
			{
				// Created once per instance over the shared buffer's ID. The three differ only in
				// which boolean argument is true.
				DrawFormatXyz = new GLBasicDrawFormat(GLViewContext.Buffer.ID, false, false, false);
				DrawFormatColor = new GLBasicDrawFormat(GLViewContext.Buffer.ID, true, false, false);
				DrawFormatTexture = new GLBasicDrawFormat(GLViewContext.Buffer.ID, false, false, true);
			}
			Buffer.Bind();
			Reset(null);
		}

		public void End()
		{
			// Unbinds everything Begin bound, leaving no format, buffer or program active.
			GLDrawFormat.Unbind();
			Buffer.Unbind();
			GLShaders.Unbind();
		}




		protected virtual void Dispose(bool disposing)
		{
			// The guard stops a repeated Dispose from decrementing Instances twice and freeing
			// shared resources while other contexts still use them.
			if (!_disposedValue)
			{
				if (disposing)
				{
					DrawFormatXyz?.Dispose();
					DrawFormatColor?.Dispose();
					DrawFormatTexture?.Dispose();
					DrawFormats?.Dispose();
					Instances--;
					if (Instances == 0)
					{
						Buffer?.Dispose();
						Shaders?.Dispose();
						IsLoaded = false;
					}
				}

				_disposedValue = true;
			}
		}

		static string GetManifestText(string shaderName)
		{
			Stream stream = null;
			try
			{
				// The resource name is the root prefix plus the shader name.
				stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ST.GLViewShaderRootName + shaderName);
				using (StreamReader your_Reader = new StreamReader(stream))
				{
					// The reader now owns the stream. Nulling it keeps finally from disposing it a
					// second time, while finally still disposes it if the reader constructor
					// throws.
					stream = null;
					return your_Reader.ReadToEnd();
				}
			}
			finally
			{
				stream?.Dispose();
			}
		}

	}
}
