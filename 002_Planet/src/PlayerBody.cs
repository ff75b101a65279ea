using System.Collections.Generic;
using Planet.Enums;
using Planet.Tools;
using Planet.View.Entity;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

/// <summary>
/// The player model: renderers, particles, armour pieces and tool holder found under the model's
/// hierarchy. Subclasses name the tool end point, which differs between player models.
/// </summary>
public abstract class PlayerBody : TestableComponent, IPlayerBody
{
    /// <summary>
    /// Widest opening of the elytra wings, in degrees around Y; the wings close as the player
    /// pitches down.
    /// </summary>
    public const float ElytraMaxRotationAngle = 45f;

    /// <summary>
    /// Paths are relative to this component's object. HeadPath and ToolPath are built on
    /// BodySpinnerPath, so the head and the tool follow the pitch set by SetBodyPitch.
    /// </summary>
    private const string ModelPath = "model";
    private const string BodyPath = "model/body";
    private const string BodySpinnerPath = "model/spin/body_spinner";
    private const string HeadPath = BodySpinnerPath + "/head";
    private const string ToolPath = BodySpinnerPath + "/arm_top_r/arm_mid_r/arm_r/Weapon";

    /// <summary>
    /// Several fields share one path because they are different components on the same object.
    /// </summary>
    [Specify(ModelPath)]
    private GameObject _playerModel;
    [Specify(ModelPath)]
    private Animator _animator;
    [Specify(ModelPath)]
    private AnimationEventHandler _animationEventHandler;
    [Specify(BodyPath)]
    private SkinnedMeshRenderer _bodyRenderer;
    [Specify(BodyPath)]
    private VisibilityChecker _visibilityChecker;
    [Specify(BodySpinnerPath)]
    private Transform _bodySpinner;
    [Specify(HeadPath)]
    private Transform _head;
    /// <summary>
    /// BlobShadowProjector, Burning and StatusEffect lie outside "model", so SetLayer leaves their
    /// layer unchanged.
    /// </summary>
    [Specify("BlobShadowProjector")]
    private GameObject _blobShadowProjector;
    [Specify(HeadPath + "/Bubbles")]
    private ParticleSystem _bubblesParticle;
    [Specify("Burning")]
    private GameObject _burningParticle;
    [Specify(HeadPath + "/Eating")]
    private ParticleSystem _eatingEffect;
    [Specify(HeadPath + "/Eating")]
    private Renderer _eatingRenderer;
    [Specify("StatusEffect")]
    private ParticleSystem _statusEffect;
    [Specify("StatusEffect")]
    private Renderer _statusRenderer;
    [Specify(ToolPath)]
    private GameObject _toolGameObject;
    [Specify(ToolPath)]
    private MeshFilter _toolFilter;
    [Specify(ToolPath)]
    private MeshRenderer _toolRenderer;
    [Specify(HeadPath + "/head_item")]
    private MeshFilter _headItemFilter;

    [Specify(HeadPath + "/helmet", CreateIfMissing = true)]
    private ArmorModel _helmet;
    /// <summary>
    /// Same object as _headItemFilter: EquipHeadItem sets the mesh there and shows or hides this
    /// model.
    /// </summary>
    [Specify(HeadPath + "/head_item", CreateIfMissing = true)]
    private ArmorModel _pumpkinHead;
    [Specify(BodySpinnerPath + "/chest_plate", CreateIfMissing = true)]
    private ArmorModel _chestPlate;
    /// <summary>
    /// Child of the chest plate object, so it moves with the chest plate; EquipElytra toggles only
    /// this child.
    /// </summary>
    [Specify(BodySpinnerPath + "/chest_plate/elytra", CreateIfMissing = true)]
    private ArmorModel _elytra;
    [Specify(BodySpinnerPath + "/arm_top_l/arm_armor_l", CreateIfMissing = true)]
    private ArmorModel _lArm;
    [Specify(BodySpinnerPath + "/arm_top_r/arm_armor_r", CreateIfMissing = true)]
    private ArmorModel _rArm;
    /// <summary>
    /// Legs hang from model/spin and not from the body spinner, so SetBodyPitch never tilts the
    /// leggings or boots.
    /// </summary>
    [Specify("model/spin/leg_l/leggings_l", CreateIfMissing = true)]
    private ArmorModel _lLeggings;
    [Specify("model/spin/leg_r/leggings_r", CreateIfMissing = true)]
    private ArmorModel _rLeggings;
    [Specify("model/spin/leg_l/boot_l", CreateIfMissing = true)]
    private ArmorModel _lBoot;
    [Specify("model/spin/leg_r/boot_r", CreateIfMissing = true)]
    private ArmorModel _rBoot;

    private BlobShadowVisibilityConditions _currentBlobShadowVisibilityConditions;

    /// <summary>
    /// The arrays hold the same ArmorModel objects the properties below return, so a change through
    /// either is seen by both.
    /// </summary>
    protected PlayerBody(TestableGameObject obj) : base(obj)
    {
        // The chest plate covers the arms too; each type lists every piece shown for it.
        ArmorModels = new Dictionary<ArmorType, ArmorModel[]>
        {
            { ArmorType.Helmet, new[] { _helmet } },
            { ArmorType.ChestPlate, new[] { _chestPlate, _lArm, _rArm } },
            { ArmorType.Leggins, new[] { _lLeggings, _rLeggings } },
            { ArmorType.Boots, new[] { _lBoot, _rBoot } }
        };
    }

    public AnimationEventHandler AnimationEventHandler => _animationEventHandler;
    public Animator Animator => _animator;
    public Dictionary<ArmorType, ArmorModel[]> ArmorModels { get; private set; }
    public GameObject BlobShadowProjector => _blobShadowProjector;
    public SkinnedMeshRenderer BodyRenderer => _bodyRenderer;
    public ParticleSystem BubblesParticle => _bubblesParticle;
    public GameObject BurningParticle => _burningParticle;
    public ArmorModel ChestPlate => _chestPlate;

    /// <summary>
    /// The blob shadow shows only while every visibility condition flag is set.
    /// </summary>
    public BlobShadowVisibilityConditions CurrentBlobShadowVisibilityConditions
    {
        get { return _currentBlobShadowVisibilityConditions; }
        set
        {
            _currentBlobShadowVisibilityConditions = value;
            // An exact comparison with All, so a single missing flag hides the shadow.
            _blobShadowProjector.SetActive(value == BlobShadowVisibilityConditions.All);
        }
    }

    public ParticleSystem EatingEffect => _eatingEffect;
    public Renderer EatingRenderer => _eatingRenderer;
    public ArmorModel Elytra => _elytra;
    public Transform Head => _head;
    public ArmorModel Helmet => _helmet;
    public ArmorModel LArm => _lArm;
    public ArmorModel LBoot => _lBoot;
    public ArmorModel LLeggings => _lLeggings;
    public GameObject PlayerModel => _playerModel;
    public ArmorModel PumpkinHead => _pumpkinHead;

    /// <summary>
    /// The head item keeps its own material instance, so only the texture is taken over.
    /// </summary>
    public Material PumpkinMaterial
    {
        set { _pumpkinHead.Material.mainTexture = value.mainTexture; }
    }

    public ArmorModel RArm => _rArm;
    public ArmorModel RBoot => _rBoot;
    public ArmorModel RLeggings => _rLeggings;
    public ParticleSystem StatusEffect => _statusEffect;
    public Renderer StatusRenderer => _statusRenderer;
    public abstract Transform ToolEndPoint { get; }
    public MeshFilter ToolFilter => _toolFilter;
    public GameObject ToolGameObject => _toolGameObject;
    public MeshRenderer ToolRenderer => _toolRenderer;
    public VisibilityChecker VisibilityChecker => _visibilityChecker;

    public void EquipElytra(bool needEquip)
    {
        _elytra.Obj.SetActive(needEquip);
    }

    /// <summary>
    /// A null mesh takes the head item off.
    /// </summary>
    public void EquipHeadItem(Mesh mesh)
    {
        _headItemFilter.mesh = mesh;
        _pumpkinHead.Obj.SetActive(mesh != null);
    }

    /// <summary>
    /// Destroys the whole body object; nothing else is handed back for release.
    /// </summary>
    public IList<IReleasable> Release()
    {
        Obj.Destroy();
        return new List<IReleasable>();
    }

    /// <summary>
    /// Rotates around Y only; ElytraMaxRotationAngle, 45 degrees, is the widest opening and the
    /// caller picks the angle.
    /// </summary>
    public void RotateElytra(float angle)
    {
        _elytra.Obj.Transform.LocalRotation = Quaternion.Euler(0f, angle, 0f);
    }

    /// <summary>
    /// Pitch around X on the body spinner; the head, arms and tool follow it and the legs do not.
    /// </summary>
    public void SetBodyPitch(float angle)
    {
        _bodySpinner.localRotation = Quaternion.Euler(angle, 0f, 0f);
    }

    /// <summary>
    /// Sets the layer on the model object and every descendant below it.
    /// </summary>
    public void SetLayer(int newLayer)
    {
        SetLayer(_playerModel.transform, newLayer);
    }

    public void SetPlayerModelSkin(Texture texture)
    {
        // Renderer.material gives this renderer its own material copy, so the skin does not change
        // other bodies that share the asset.
        _bodyRenderer.material.mainTexture = texture;
    }

    /// <summary>
    /// Recursion depth equals the depth of the hierarchy.
    /// </summary>
    private static void SetLayer(Transform transform, int layer)
    {
        transform.gameObject.layer = layer;
        for (var i = 0; i < transform.childCount; i++)
            SetLayer(transform.GetChild(i), layer);
    }
}
