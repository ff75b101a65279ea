/*
 * Loads the item and equipment sprite layouts from XML text assets, builds one atlas per block
 * render type from injected materials, and answers which atlas, material or sprite rectangle a
 * caller needs. The constructor must run first: it parses the layouts, stores the mip limit on
 * three block materials and then hands itself to the item mesh builder. SetTexturePack later swaps
 * one shared items texture into most atlases and item materials and clears the builder's cache.
 * Mob and player skins are loaded on demand into per-pack caches, which the unload methods empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Options;
using Planet.Tools;
using UnityEngine;
using Zenjector.Module;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Atlas {
    public class AtlasResources : IAtlasResources {
        /// <summary>
        /// Every material comes from the resource path on its attribute. The items layout is parsed
        /// first so that its mip level can be written into the opaque, transparent and translucent
        /// materials before any atlas is built from them.
        /// </summary>
        public AtlasResources(IAtlasFactory atlasFactory,
                              IOptions options,
                              IItemMeshBuilder itemMeshBuilder,
                              IBiomeColorService biomeColorService,
                              [Resource("Materials/Opaque")]
                              Material opaqueMaterial,
                              [Resource("Materials/BlockItems")]
                              Material blockItemsMaterial,
                              [Resource("Materials/TranslucentBlockItems")]
                              Material translucentBlockItemsMaterial,
                              [Resource("Materials/TransparentBlocks")]
                              Material transparentMaterial,
                              [Resource("Materials/Semi-transparent")]
                              Material translucentMaterial,
                              [Resource("Materials/HandMaterial")]
                              Material handMaterial,
                              [Resource("Materials/NGUI")]
                              Material nguiMaterial,
                              [Resource("Materials/NGUIOpaque")]
                              Material nguiOpaqueMaterial,
                              [Resource("Materials/Water")]
                              Material waterMaterial,
                              [Resource("Materials/WeaponArmor")]
                              Material weaponArmorMaterial,
                              [Resource("Materials/WaterFlow")]
                              Material waterFlowMaterial,
                              [Resource("Materials/Lava")]
                              Material lavaMaterial,
                              [Resource("Materials/LavaFlow")]
                              Material lavaFlowMaterial,
                              [Resource("Materials/Cursor/BreakCursor")]
                              Material breakCursorMaterial,
                              [Resource("Materials/BlockParticles")]
                              Material blockParticlesMaterial,
                              [Resource("Materials/Particles/Eat")]
                              Material eatingParticlesAtlas,
                              [Resource("Materials/Environment/Moon")]
                              Material moonPhaseMaterial,
                              [Resource("Materials/FireBlock")]
                              Material fireBlockMaterial,
                              [Resource("Materials/TransparentBlockItems")]
                              Material transparentBlockItemsMaterial) {
            // Only the items layout supplies the mip level used below; the mip level returned for
            // the equipment layout is discarded.
            int mipLevel = ParseTextureData(string.Format("{0}items1", AtlasesPath), _textures);
            ParseTextureData("Atlases/Equipment/Equipment", _toolArmorTextures);

            opaqueMaterial.SetInt(MipLevelShaderProperty, mipLevel);
            transparentMaterial.SetInt(MipLevelShaderProperty, mipLevel);
            translucentMaterial.SetInt(MipLevelShaderProperty, mipLevel);

            _eatingParticlesAtlas = atlasFactory.CreateAtlas(AtlasType.Transparent, eatingParticlesAtlas);
            _handAtlas = atlasFactory.CreateAtlas(AtlasType.None, handMaterial);
            _opaqueAtlas = atlasFactory.CreateAtlas(AtlasType.Opaque, opaqueMaterial);
            _transparentAtlas = atlasFactory.CreateAtlas(AtlasType.Transparent, transparentMaterial, opaqueMaterial);
            _transparent2SideAtlas = atlasFactory.CreateAtlas(AtlasType.Transparent2Side, transparentMaterial,
                                                              transparentMaterial, null);
            _translucentAtlas = atlasFactory.CreateAtlas(AtlasType.Translucent, translucentMaterial);
            _nguiMaterial = nguiMaterial;
            _nguiOpaqueMaterial = nguiOpaqueMaterial;
            _toolArmorAtlas = atlasFactory.CreateAtlas(AtlasType.None, weaponArmorMaterial);
            _breakCursorMaterial = breakCursorMaterial;
            _blockItemsMaterial = blockItemsMaterial;
            _translucentBlockItemsMaterial = translucentBlockItemsMaterial;
            _moonPhaseMaterial = moonPhaseMaterial;
            _transparentBlockItemsMaterial = transparentBlockItemsMaterial;

            _biomeColorService = biomeColorService;

            _waterStillAtlas = atlasFactory.CreateAtlas(AtlasType.Water, waterMaterial);
            _waterFlowAtlas = atlasFactory.CreateAtlas(AtlasType.WaterFlow, waterFlowMaterial);

            _lavaStillAtlas = atlasFactory.CreateAtlas(AtlasType.Lava, lavaMaterial);
            _lavaFlowAtlas = atlasFactory.CreateAtlas(AtlasType.LavaFlow, lavaFlowMaterial);

            _fireAtlas = atlasFactory.CreateAtlas(AtlasType.FireAtlas, fireBlockMaterial);
            _blockParticlesAtlas = atlasFactory.CreateAtlas(AtlasType.None, blockParticlesMaterial);

            _options = options;
            _itemMeshBuilder = itemMeshBuilder;
            // Called after every atlas and material field is assigned, because the builder
            // receives this object and can read them back.
            _itemMeshBuilder.InitMaterials(this);

            // Fallback that GetPlayerSkinTexture returns when a requested player skin cannot be
            // loaded.
            _updateGameSkin = Resources.Load<Texture>("Images/Skins/UpdateGameSkin");
        }

        public Material BlockItemsMaterial {
            get { return _blockItemsMaterial; }
        }

        public IAtlas BlockParticlesAtlas {
            get { return _blockParticlesAtlas; }
        }

        public IAtlas EatingParticlesAtlas {
            get { return _eatingParticlesAtlas; }
        }

        public IAtlas FireAtlas {
            get { return _fireAtlas; }
        }

        public IAtlas HandAtlas {
            get { return _handAtlas; }
        }

        public IAtlas LavaAtlas {
            get { return _lavaStillAtlas; }
        }

        public IAtlas LavaFlowAtlas {
            get { return _lavaFlowAtlas; }
        }

        public Material MoonPhaseMaterial {
            get { return _moonPhaseMaterial; }
        }

        public Material NGUIMaterial {
            get { return _nguiMaterial; }
        }

        public Material NGUIOpaqueMaterial {
            get { return _nguiOpaqueMaterial; }
        }

        public IAtlas OpaqueAtlas {
            get { return _opaqueAtlas; }
        }

        public IAtlas ToolArmorAtlas {
            get { return _toolArmorAtlas; }
        }

        public IAtlas TranslucentAtlas {
            get { return _translucentAtlas; }
        }

        public Material TranslucentBlockItemsMaterial {
            get { return _translucentBlockItemsMaterial; }
        }

        public IAtlas TransparentAtlas {
            get { return _transparentAtlas; }
        }

        public Material TransparentBlockItemsMaterial {
            get { return _transparentBlockItemsMaterial; }
        }

        public IAtlas WaterAtlas {
            get { return _waterStillAtlas; }
        }

        public IAtlas WaterFlowAtlas {
            get { return _waterFlowAtlas; }
        }

        /// <summary>
        /// Checks run in a fixed order: the fire material wins over everything, then translucency,
        /// then opacity. A block that is not fully opaque goes to the two-sided transparent atlas
        /// when it is not a cube, is glass, or has id 138 or 52, and to the ordinary transparent
        /// atlas otherwise. For example, a non-opaque glass cube takes the two-sided atlas, while a
        /// fully opaque glass block reaches OpaqueAtlas.
        /// </summary>
        public IAtlas GetAtlas(Planet.Model.Map.Block.Block block) {
            if (block.Material == BlockMaterial.Fire) return FireAtlas;

            if (block.IsTranslucent) return TranslucentAtlas;

            if (!block.IsFullyOpaque) {
                if (!block.IsCube || 
                    block.Id == 138 || 
                    block.Material == BlockMaterial.Glass ||
                    block.Id == 52) {
                    return _transparent2SideAtlas;
                }
                return TransparentAtlas;
            }
            return OpaqueAtlas;
        }

        /// <summary>
        /// Returns Rect.zero for a name that is not in the items layout, so the caller gets an
        /// empty rectangle rather than an exception.
        /// </summary>
        public Rect GetBlockTextureRect(string name) {
            if (!_textures.ContainsKey(name)) {
                return Rect.zero;
            }

            return _textures[name];
        }

        /// <summary>
        /// Only the nine chunk atlas types are accepted; AtlasType.None and any other value throw.
        /// </summary>
        public Material GetGrayscaledMaterialsByAtlasType(AtlasType atlasType) {
            switch (atlasType) {
                case AtlasType.Opaque:
                    return _opaqueAtlas.GrayscaleMaterial;
                case AtlasType.Transparent:
                    return _transparentAtlas.GrayscaleMaterial;
                case AtlasType.Transparent2Side:
                    return _transparent2SideAtlas.GrayscaleMaterial;
                case AtlasType.Water:
                    return _waterStillAtlas.GrayscaleMaterial;
                case AtlasType.WaterFlow:
                    return _waterFlowAtlas.GrayscaleMaterial;
                case AtlasType.Lava:
                    return _lavaStillAtlas.GrayscaleMaterial;
                case AtlasType.LavaFlow:
                    return _lavaFlowAtlas.GrayscaleMaterial;
                case AtlasType.Translucent:
                    return _translucentAtlas.GrayscaleMaterial;
                case AtlasType.FireAtlas:
                    return _fireAtlas.GrayscaleMaterial;
                default:
                    throw new ArgumentException("atlasType", "use only materials for chunklets. Instead of " + atlasType.ToString("G"));
            }
        }

        /// <summary>
        /// Maps a chunk atlas type and a LOD index to that atlas's material, accepting the same
        /// types as the grayscale lookup.
        /// </summary>
        public Material GetMaterialByAtlasType(AtlasType atlasType, int lod = 0) {
            switch (atlasType) {
                case AtlasType.Opaque:
                    return _opaqueAtlas[lod];
                case AtlasType.Transparent:
                    // With FancyGraphics off, the transparent atlas is indexed with int.MaxValue
                    // instead of the requested LOD, whatever lod was passed.
                    return _transparentAtlas[_options.FancyGraphics ? lod : int.MaxValue];
                case AtlasType.Transparent2Side:
                    return _transparent2SideAtlas[lod];
                case AtlasType.Water:
                    return _waterStillAtlas[lod];
                case AtlasType.WaterFlow:
                    return _waterFlowAtlas[lod];
                case AtlasType.Lava:
                    return _lavaStillAtlas[lod];
                case AtlasType.LavaFlow:
                    return _lavaFlowAtlas[lod];
                case AtlasType.Translucent:
                    return _translucentAtlas[lod];
                case AtlasType.FireAtlas:
                    return _fireAtlas[lod];
                default:
                    throw new ArgumentException("atlasType", "use only materials for chunklets. Instead of " + atlasType.ToString("G"));
            }
        }

        /// <summary>
        /// Skin textures are named mobName_skinIndex inside a folder named after the mob, so mob
        /// "pig" with index 2 is looked up as Images/MobSkins/pig/pig_2.
        /// </summary>
        public Texture GetMobSkinTexture(string mobName, int skinIndex) {
            string textureName = string.Format("{0}_{1}", mobName, skinIndex);
            Texture texture = GetSkinTexture(_mobSkinTextures, "Images/MobSkins", mobName, textureName);
            if (texture == null) {
                SLogger.LogError(SLogger.LogComponents.Store,
                                 string.Format("Texture with name: {0} not found in skin pack {1}!", textureName, mobName));
                // A missing skin is logged and replaced by an empty 0×0 texture, so the caller
                // never receives null.
                return new Texture2D(0, 0);
            }

            return texture;
        }

        public Texture GetPlayerSkinTexture(string skinPackName, string name) {
            // A missing player skin falls back to the UpdateGameSkin texture loaded in the
            // constructor instead of null.
            return GetSkinTexture(_playerSkinTextures, "Images/Skins", skinPackName, name) ?? _updateGameSkin;
        }

        public Rect GetToolArmorTextureRect(string name) {
            if (!_toolArmorTextures.ContainsKey(name)) {
                return new Rect(0, 0, 0, 0);
            }

            return _toolArmorTextures[name];
        }

        /// <summary>
        /// The enum value is shifted by one to pick the atlas file, so a value of 0 loads
        /// Atlases/Items/items1 and a value of 1 loads items2. Sprite rectangles parsed from items1
        /// in the constructor are not read again, so lookups keep that layout for every pack.
        /// </summary>
        public void SetTexturePack(TexturePack texturePack) {
            int num = (int)texturePack + 1;
            Texture2D texture2D = Resources.Load<Texture2D>(string.Format("{0}items{1}", AtlasesPath, num));

            // Water, lava, fire, hand and tool-armor atlases and the moon material keep their
            // current texture; only the items-based atlases and item materials below are switched.
            _opaqueAtlas.Texture = texture2D;
            _translucentAtlas.Texture = texture2D;
            _transparentAtlas.Texture = texture2D;
            _transparent2SideAtlas.Texture = texture2D;
            _eatingParticlesAtlas.Texture = texture2D;
            _blockParticlesAtlas.Texture = texture2D;
            _nguiMaterial.mainTexture = texture2D;
            _nguiOpaqueMaterial.mainTexture = texture2D;
            _blockItemsMaterial.mainTexture = texture2D;
            _translucentBlockItemsMaterial.mainTexture = texture2D;
            _breakCursorMaterial.mainTexture = texture2D;
            _transparentBlockItemsMaterial.mainTexture = texture2D;
            _itemMeshBuilder.ClearItemCache();

            _biomeColorService.CheckAndSetIsColoredSkinPack(texturePack);
            // Unloading unused assets afterwards lets Unity free the previous pack's texture once
            // nothing references it.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Mob skins are only dropped from the cache; unlike the player variant, this does not call
        /// Resources.UnloadUnusedAssets.
        /// </summary>
        public void UnloadMobSkinTextures() {
            UnloadSkinTextures(_mobSkinTextures);
        }

        public void UnloadPlayerSkinTextures() {
            UnloadSkinTextures(_playerSkinTextures);
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Creates an empty cache for a pack it has not seen, then returns the cached texture or
        /// loads skinPath/pack/name from Resources, for example Images/Skins/pack/name. A found
        /// texture is stored under its asset name rather than the requested name, so the cache is
        /// hit only when the two agree. A failed load returns null and caches nothing, so the load
        /// is tried again on the next call.
        /// </summary>
        private Texture GetSkinTexture(Dictionary<string, Dictionary<string,Texture>> skinTextures, string skinPath, string skinPackName, string name) {
            if (!skinTextures.ContainsKey(skinPackName)) {
                skinTextures.Add(skinPackName, new Dictionary<string, Texture>());
            }

            Dictionary<string, Texture> skinTexture = skinTextures[skinPackName];

            if (skinTexture.ContainsKey(name)) {
                return skinTexture[name];
            }

            Texture texture = Resources.Load<Texture>(string.Format("{0}/{1}/{2}",skinPath, skinPackName, name));

            if (texture == null) {
                return null;
            }

            skinTextures[skinPackName].Add(texture.name, texture);
            return texture;
        }

        /// <summary>
        /// Reads a sprite layout in XML. A TextureAtlas element sets the pixel size, which is
        /// 1024×512 if the element is absent, and each named sprite element becomes a UV rectangle
        /// keyed by its name up to the first dot, so "stone.png" is stored as "stone". Returns 0
        /// and leaves the table untouched when the asset is missing. int.Parse throws on a missing
        /// or non-numeric x, y, w, h, width or height attribute, and a repeated name throws from
        /// Dictionary.Add.
        /// </summary>
        private int ParseTextureData(string path, Dictionary<string, Rect> textures, bool skinAtlas = false) {
            int mipLevel = 0;
            TextAsset textData = Resources.Load<TextAsset>(path);

            if (textData == null) {
                SLogger.Log(SLogger.LogComponents.IO, () => string.Format("There is no file with path: {0}", path));
                return mipLevel;
            }

            var reader = XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(textData.text)));

            int atlasHeight = AtlasHeight;
            int atlasWidth = AtlasWidth;
            var margin = Vector2.zero;

            while (reader.Read()) {
                if (reader.IsStartElement("TextureAtlas")) {
                    atlasWidth = int.Parse(reader.GetAttribute("width"));
                    atlasHeight = int.Parse(reader.GetAttribute("height"));
                    // The margin is 0.025 of a pixel in UV units, for example 0.025 / 1024 ≈
                    // 0.0000244 horizontally, and it is moved inward from each edge of every
                    // non-skin rectangle.
                    margin.x = 0.025f / atlasWidth;
                    margin.y = 0.025f / atlasHeight;
                }

                if (reader.IsStartElement("sprite")) {
                    string name = reader.GetAttribute("n");
                    if (name != null) {
                        name = name.Split('.')[0];

                        var x = (float)int.Parse(reader.GetAttribute("x"));
                        var y = (float)int.Parse(reader.GetAttribute("y"));
                        var w = (float)int.Parse(reader.GetAttribute("w"));
                        var h = (float)int.Parse(reader.GetAttribute("h"));

                        Rect rect;
                        if (!skinAtlas) {
                            // Pixel rows count down from the top while UV counts up, so y is
                            // flipped. A 16×16 sprite at x=16, y=0 in a 1024×512 atlas gives xMin
                            // 0.015625 + margin, xMax 0.03125 − margin, yMin 0.96875 + margin and
                            // yMax 1 − margin.
                            rect = new Rect{
                                xMin = x / atlasWidth + margin.x,
                                xMax = (x + w) / atlasWidth - margin.x,
                                yMin = 1f - (y + h) / atlasHeight + margin.y,
                                yMax = 1f - y / atlasHeight - margin.y
                            };
                        } else {
                            // For skin layouts only x and y are converted, against a fixed
                            // 1024×512 size. x keeps only its fractional part, so x=1536 gives 1.5
                            // and then 0.5, and the rectangle's width and height are the atlas
                            // pixel size rather than UV values.
                            var textureSize = new Vector2(1024f, 512f);
                            float directionIndex = x / textureSize.x;
                            rect = new Rect(directionIndex - MathU.Floor(directionIndex), 1f - y / textureSize.y, atlasWidth, atlasHeight);
                        }
                        textures.Add(name, rect);

                        // The mip level comes from the first named sprite whose result is not
                        // zero: log2 of the smaller side minus 2. A 16×16 sprite gives 4 − 2 = 2,
                        // while a 4×4 sprite gives 0, so the next sprite is tried.
                        if (mipLevel != 0) continue;
                        mipLevel = (int)MathU.Log(MathU.Min(w, h), 2f) - 2;
                    }
                }
            }
            reader.Close();

            return mipLevel;
        }

        /// <summary>
        /// Replaces every pack's cache with a new empty dictionary and keeps the pack keys; the
        /// textures are only released from this cache, not destroyed here. The keys are copied
        /// first so the loop does not enumerate the dictionary it is writing to.
        /// </summary>
        private void UnloadSkinTextures(Dictionary<string, Dictionary<string, Texture>> skinTextures) {
            string[] origKeys = skinTextures.Keys.ToArray();

            foreach (string key in origKeys) {
                skinTextures[key] = new Dictionary<string, Texture>();
            }
        }

        private const string AtlasesPath = "Atlases/Items/";
        /// <summary>
        /// Fallback pixel size for a layout that has no TextureAtlas element.
        /// </summary>
        public const int AtlasHeight = 512;
        public const int AtlasWidth = 1024;
        /// <summary>
        /// Shader property that receives the mip level parsed from the items layout.
        /// </summary>
        private const string MipLevelShaderProperty = "_MaxMipMapLevel";


        private readonly IBiomeColorService _biomeColorService;
        private readonly Material _blockItemsMaterial;
        private readonly IAtlas _blockParticlesAtlas;
        private readonly Material _breakCursorMaterial;
        private readonly IAtlas _eatingParticlesAtlas;
        private readonly IAtlas _fireAtlas;
        private readonly IAtlas _handAtlas;
        private readonly IItemMeshBuilder _itemMeshBuilder;
        private readonly IAtlas _lavaFlowAtlas;
        private readonly IAtlas _lavaStillAtlas;
        private readonly Material _moonPhaseMaterial;
        private readonly Material _nguiMaterial;
        private readonly Material _nguiOpaqueMaterial;
        private readonly IAtlas _opaqueAtlas;
        private readonly IOptions _options;
        private readonly IAtlas _toolArmorAtlas;
        private readonly IAtlas _translucentAtlas;
        private readonly Material _translucentBlockItemsMaterial;
        private readonly IAtlas _transparent2SideAtlas;
        private readonly IAtlas _transparentAtlas;
        private readonly Material _transparentBlockItemsMaterial;
        private readonly Texture _updateGameSkin;
        private readonly IAtlas _waterFlowAtlas;
        private readonly IAtlas _waterStillAtlas;

        /// <summary>
        /// Skin caches, keyed first by pack or mob name and then by texture asset name.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Texture>> _mobSkinTextures = new Dictionary<string, Dictionary<string, Texture>>();
        private readonly Dictionary<string, Dictionary<string, Texture>> _playerSkinTextures = new Dictionary<string, Dictionary<string, Texture>>();
        /// <summary>
        /// UV rectangles for the items layout and the equipment layout, keyed by sprite name
        /// without its extension.
        /// </summary>
        private readonly Dictionary<string, Rect> _textures = new Dictionary<string, Rect>();
        private readonly Dictionary<string, Rect> _toolArmorTextures = new Dictionary<string, Rect>();
    }
}
