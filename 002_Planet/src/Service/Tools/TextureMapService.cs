/*
 * Loads one texture per TextureMapType value from Resources and caches its pixels in a jagged
 * Color32 matrix indexed [x][y], so pixel lookups read the array instead of the texture. The
 * constructor fills each slot whose texture exists. AddColorToTextureMap and LoadBilinear later
 * replace a slot's matrix, and both GetPixel overloads read whichever matrix is current. Slots are
 * addressed by the enum's integer value.
 */
using Planet.Enums;
using UnityEngine;
using static Planet.Service.Tools.TextureMapService;

namespace Planet.Service.Tools
{
	public class TextureMapService : ITextureMapService
	{
		private const string TextureMapsPath = "Images/TextureMaps/";

		private readonly TextureMapData[] _textureMaps;

		public TextureMapService()
		{
			TextureMapType[] maps = (TextureMapType[]) System.Enum.GetValues(typeof(TextureMapType));
			_textureMaps = new TextureMapData[maps.Length];

			foreach(TextureMapType mapType in maps)
			{
				string textureMapPath = TextureMapsPath + mapType;

				TextureMapData textureMap = new TextureMapData
				{
					Texture = Resources.Load<Texture2D>(textureMapPath)
				};
				// A missing asset is logged and its slot stays at the default, with a null texture
				// and a null matrix.
				if(textureMap.Texture == null)
				{
					Planet.Tools.SLogger.LogError("Missing texture in " + textureMapPath);
					continue;
				}
				FillColorMatrix(out textureMap.ColorMatrix, textureMap.Texture);

				_textureMaps[(int)mapType] = textureMap;
			}
		}

		public void AddColorToTextureMap(TextureMapType map, Color color)
		{
			TextureMapData textureMap = _textureMaps[(int)map];

			Color[] pixels = textureMap.Texture.GetPixels();
			for(int i = 0; i < pixels.Length; i++)
			{
				pixels[i] += color;
			}

			// The tint is applied to a copy, so the asset loaded from Resources keeps its pixels.
			// The matrix is then rebuilt from the copy so lookups see the new colours.
			textureMap.Texture = Object.Instantiate(textureMap.Texture);
			textureMap.Texture.SetPixels(pixels);
			textureMap.Texture.Apply();
			FillColorMatrix(out textureMap.ColorMatrix, textureMap.Texture);

			// TextureMapData is a struct, so the edited local copy must be stored back or the
			// change is lost.
			_textureMaps[(int)map] = textureMap;
		}

		public Color32 GetPixel(TextureMapType map, Vector2Int pos)
		{
			Color32[][] pixelMap = _textureMaps[(int)map].ColorMatrix;
			// Out-of-range coordinates snap to the nearest edge: x = -3 reads column 0, and x =
			// 500 on a 256-wide map reads column 255.
			pos.x = MathU.Clamp(pos.x, 0, pixelMap.Length - 1);
			pos.y = MathU.Clamp(pos.y, 0, pixelMap[pos.x].Length - 1);
			return pixelMap[pos.x][pos.y];
		}


		public Color32 GetPixel(TextureMapType map, Vector2 uv)
		{
			Color32[][] pixelMap = _textureMaps[(int)map].ColorMatrix;

			// Maps uv from 0 to 1 onto pixel centres: on a 64-wide map, u = 0.5 gives round(31.5)
			// = 32. The x index is clamped before the row lookup.
			int xPos = MathU.Clamp(MathU.RoundToInt(uv.x * (pixelMap.Length - 1)), 0, pixelMap.Length - 1);
			Vector2Int pixelPos = new Vector2Int(xPos, MathU.RoundToInt(uv.y * (pixelMap[xPos].Length - 1)));

			return GetPixel(map, pixelPos);
		}

		public Texture2D GetTextureMap(TextureMapType map)
		{
			return _textureMaps[(int)map].Texture;
		}

		public void LoadBilinear(TextureMapType map, Vector2Int size)
		{
			TextureMapData textureMap = _textureMaps[(int)map];

			// Replaces only the matrix with size.x by size.y samples; the texture is untouched, so
			// a later AddColorToTextureMap rebuilds at the texture's native size. Samples sit at
			// each cell's lower edge: size.x = 4 gives u = 0, 0.25, 0.5 and 0.75.
			InitMatrix(out textureMap.ColorMatrix, size);

			for(int x = 0; x < size.x; x++)
			{
				for(int y = 0; y < size.y; y++)
				{
					textureMap.ColorMatrix[x][y] = (Color32)textureMap.Texture.GetPixelBilinear((float)x / size.x, (float)y / size.y);
				}
			}

			_textureMaps[(int)map] = textureMap;
		}

		private void FillColorMatrix(out Color32[][] colorMatrix, Texture2D texture)
		{
			InitMatrix(out colorMatrix, new Vector2Int(texture.width, texture.height));

			// Despite its name, the outer index runs over columns, which gives the [x][y] layout
			// that GetPixel expects.
			for(int y = 0; y < texture.width; y++)
			{
				for(int x = 0; x < texture.height; x++)
				{
					colorMatrix[y][x] = texture.GetPixel(y, x);
				}
			}
		}

		private void InitMatrix(out Color32[][] colorMatrix, Vector2Int size)
		{
			colorMatrix = new Color32[size.x][];
			for(int i = 0; i < colorMatrix.GetLength(0); i++)
			{
				colorMatrix[i] = new Color32[size.y];
			}
		}

		private struct TextureMapData
		{
			public Texture2D Texture;
			public Color32[][] ColorMatrix;
		}
	}
}
