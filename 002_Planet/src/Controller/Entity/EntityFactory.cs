/*
 * Turns protocol map entity messages into view objects. CreateMapEntity sends item entities to the
 * droppable item path, then picks a view by entity type and by whether maturity marks a child,
 * resolving it from the dependency container, and runs Initialize and the shadow option on it.
 * Drops, eggs and splash potions also get an item stack from the item stack factory. Fishing
 * hooks, iron golems, ocelots and wolves compare the message's owner id with the local player's
 * id, which for the three mobs sets a taming state on their mob model.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Service.Tools;
using protocol;
using Zenjector;

namespace Planet.Controller.Entity
{
/// <summary>
/// Gets its views through Container, which the Factory base class provides from the DiContainer
/// handed to the constructor. Each private Create method resolves the view bound to one interface;
/// which instance comes back depends on the container's bindings.
/// </summary>
public class EntityFactory : Factory, IEntityFactory
{
private readonly IAtlasResources _atlasResources;
/// <summary>
/// Builds the item stacks passed to droppable item, spawn egg and splash potion views.
/// </summary>
private readonly IItemStackFactory _itemStackFactory;
private readonly IOptions _options;
/// <summary>
/// Its Id is the reference point for ownership: fishing hooks and taming states both compare
/// owner_id against it.
/// </summary>
private readonly IPlayerController _playerController;
/// <summary>
/// Only its SetupProtocolSettings member is used, passed to droppable items at initialization.
/// </summary>
private readonly IToolsService _toolsService;

/// <summary>
/// Only stores the services; no view is resolved until a Create method is called.
/// </summary>
public EntityFactory(Zenject.DiContainer container, IItemStackFactory itemStackFactory, IAtlasResources atlasResources, IToolsService toolsService, IOptions options, IPlayerController playerController) : base(container)
{
_playerController = playerController;
_itemStackFactory = itemStackFactory;
_toolsService = toolsService;
_options = options;
_atlasResources = atlasResources;
}

/// <summary>
/// Unlike CreateMapEntity, this calls neither Initialize nor the shadow setter on the view it
/// resolves.
/// </summary>
public Planet.View.Entity.IEnemyView CreateEnemy()
{
return Container.Resolve<Planet.View.Entity.IEnemyView>();
}

/// <summary>
/// Returns a view that is already initialized from mapEntity and has the current shadow option
/// applied, except on the two early returns noted below.
/// </summary>
public Planet.View.Entity.IMapEntityView CreateMapEntity(protocol.pMapEntity mapEntity)
{
// An item payload outranks the type field, so an entity carrying item_entity is always built as a
// droppable item, whatever its type says. That path does its own initialization, so the common
// steps at the end of this method are skipped.
if (mapEntity.item_entity != null)
{
return CreateDroppableItem(mapEntity);
}

// Only a maturity of exactly 1 selects a child view; any other value, including 0, gives the adult
// view.
var isChildEntity = (mapEntity.maturity == 1);
// Used only in the default branch, to tell an unknown projectile from an unknown mob.
var isProjectile = (mapEntity.projectile_entity != null);
Planet.View.Entity.IMapEntityView retval = null;

protocol.pMapEntityType entityType = mapEntity.type;

Planet.View.Entity.IZombieMobView zombieMobView;
Planet.View.Entity.ICowMobView cowMobView;
Planet.View.Entity.ISheepMobView sheepMobView;
Planet.View.Entity.IPigMobView pigMobView;
Planet.View.Entity.IChickenMobView chickenMobView;
Planet.View.Entity.IMapEntityView mapEntityView;

// Zombie, cow, sheep, pig, chicken, rabbit, zombie pigman, camel, goat and ostrich choose a child
// or adult view here. Ocelot and wolf pass the flag on to their own methods. All other types
// ignore maturity.
switch (entityType)
{
case protocol.pMapEntityType.ZOMBIE:
// The cast gives both branches of the conditional a common type, since the baby and adult views
// are different interfaces.
zombieMobView = isChildEntity ? (Planet.View.Entity.IZombieMobView)CreateZombieBabyMob() : CreateZombieMob();
retval = zombieMobView;
break;

case protocol.pMapEntityType.COW:
cowMobView = isChildEntity ? (Planet.View.Entity.ICowMobView)CreateCalfMob() : CreateCowMob();
retval = cowMobView;
break;

case protocol.pMapEntityType.SHEEP:
sheepMobView = isChildEntity ? (Planet.View.Entity.ISheepMobView)CreateLambMob() : CreateSheepMob();
retval = sheepMobView;
break;

case protocol.pMapEntityType.SPIDER:
retval = CreateSpiderMob();
break;

case protocol.pMapEntityType.PIG:
pigMobView = isChildEntity ? (Planet.View.Entity.IPigMobView)CreatePigletMob() : CreatePigMob();
retval = pigMobView;
break;

case protocol.pMapEntityType.SKELETON:
retval = CreateSkeletonMob();
break;

case protocol.pMapEntityType.CREEPER:
retval = CreateCreeperMob();
break;

case protocol.pMapEntityType.CHICKEN:
chickenMobView = isChildEntity ? (Planet.View.Entity.IChickenMobView)CreateChickMob() : CreateChickenMob();
retval = chickenMobView;
break;

case protocol.pMapEntityType.SLIME:
retval = CreateSlimeMob();
break;

case protocol.pMapEntityType.RABBIT:
retval = isChildEntity ? CreateRabbitChildMob() : CreateRabbitMob();
break;

case protocol.pMapEntityType.WITCH:
retval = CreateWitchMob();
break;

case protocol.pMapEntityType.SNOWBALL:
retval = CreateSnowballItem();
break;

case protocol.pMapEntityType.EGG:
// Passes the message on because the egg view chosen depends on its metadata.
retval = CreateEggItem(mapEntity);
break;

case protocol.pMapEntityType.ARROW:
retval = CreateArrowItem();
break;

case protocol.pMapEntityType.LIGHTNING:
retval = CreateLightning();
break;

case protocol.pMapEntityType.SPLASH_POTION:
// Returns directly, so the generic Initialize(mapEntity) and the shadow setting below are not
// applied. CreateSplashPotion initializes the view with its own item stack and the message
// instead.
return CreateSplashPotion(mapEntity);
case protocol.pMapEntityType.FALLING_BLOCK:
retval = CreateFallingBlock();
break;

case protocol.pMapEntityType.OCELOT:
retval = CreateOcelotMob(mapEntity, isChildEntity);
break;

case protocol.pMapEntityType.WOLF:
retval = CreateWolfMob(mapEntity, isChildEntity);
break;

case protocol.pMapEntityType.FISHING_HOOK:
retval = CreateFishingHook(mapEntity);
break;

case protocol.pMapEntityType.ENDERMAN:
retval = CreateEndermanMob();
break;

case protocol.pMapEntityType.ZOMBIE_PIGMAN:
mapEntityView = isChildEntity ? (Planet.View.Entity.IMapEntityView)CreateZombiePigmanBabyMob() : CreateZombiePigmanMob();
retval = mapEntityView;
break;

case protocol.pMapEntityType.SILVERFISH:
retval = CreateSilverfishMob();
break;

case protocol.pMapEntityType.GHAST:
retval = CreateGhastMob();
break;

case protocol.pMapEntityType.IRON_GOLEM:
retval = CreateIronGolem(mapEntity);
break;

case protocol.pMapEntityType.PRIMED_TNT:
retval = CreateTNTItem();
break;

case protocol.pMapEntityType.TRADER:
retval = CreateTrader();
break;

case protocol.pMapEntityType.MAGMA_CUBE:
retval = CreateMagmaCubeMob();
break;

case protocol.pMapEntityType.CAMEL:
retval = isChildEntity ? (Planet.View.Entity.ICamelMobView)CreateCamelBabyMob() : CreateCamelMob();
break;

case protocol.pMapEntityType.GOAT:
retval = isChildEntity ? (Planet.View.Entity.IGoatMobView)CreateGoatlingMob() : CreateGoatMob();
break;

case protocol.pMapEntityType.OSTRICH:
retval = isChildEntity ? (Planet.View.Entity.IOstrichMobView)CreateOstrichBabyMobView() : CreateOstrichMob();
break;

case protocol.pMapEntityType.SCORPION:
retval = CreateScorpionMob();
break;

case protocol.pMapEntityType.BLAZE:
retval = CreateBlazeMob();
break;

case protocol.pMapEntityType.FIREBALL:
// Both fireball kinds share one view type.
case protocol.pMapEntityType.GHAST_FIREBALL:
retval = CreateFireballItem();
break;

default:
// Any type not listed above, including ones added to the protocol later, falls back to a
// placeholder view rather than failing.
retval = (isProjectile ? (Planet.View.Entity.IMapEntityView)CreateUnknownProjectileEntity() : CreateUnknownMob());
break;
}

// Every branch that reaches here assigns retval, so the result is non-null as long as the
// container resolves each binding. Initialize runs before the shadow option is set.
retval.Initialize(mapEntity);
retval.SetOptionsConditionForShadow(_options.EnableShadowProjector);
return retval;
}

private Planet.View.Entity.IArrowEntityView CreateArrowItem()
{
return Container.Resolve<Planet.View.Entity.IArrowEntityView>();
}

private Planet.View.Entity.Mobs.IBlazeMobView CreateBlazeMob()
{
return Container.Resolve<Planet.View.Entity.Mobs.IBlazeMobView>();
}

private Planet.View.Entity.Mobs.ICalfMobView CreateCalfMob()
{
return Container.Resolve<Planet.View.Entity.Mobs.ICalfMobView>();
}

private Planet.View.Entity.ICamelBabyMobView CreateCamelBabyMob()
{
return Container.Resolve<Planet.View.Entity.ICamelBabyMobView>();
}

private Planet.View.Entity.ICamelMobView CreateCamelMob()
{
return Container.Resolve<Planet.View.Entity.ICamelMobView>();
}

private Planet.View.Entity.IChickenMobView CreateChickenMob()
{
return Container.Resolve<Planet.View.Entity.IChickenMobView>();
}

private Planet.View.Entity.Mobs.IChickMobView CreateChickMob()
{
return Container.Resolve<Planet.View.Entity.Mobs.IChickMobView>();
}

private Planet.View.Entity.ICowMobView CreateCowMob()
{
return Container.Resolve<Planet.View.Entity.ICowMobView>();
}

private Planet.View.Entity.ICreeperMobView CreateCreeperMob()
{
return Container.Resolve<Planet.View.Entity.ICreeperMobView>();
}

/// <summary>
/// Creates the droppable item.
/// </summary>
/// <param name="mapEntity">Map entity.</param>
private Planet.View.Entity.IDroppableItemView CreateDroppableItem(protocol.pMapEntity mapEntity)
{
// The message is assumed to carry an item entity here; the caller only takes this path when
// item_entity is not null.
protocol.pItemEntity item = mapEntity.item_entity;
Planet.View.Entity.IDroppableItemView retval = Container.Resolve<Planet.View.Entity.IDroppableItemView>();
// The protocol item stack is converted to a model ItemStack before the view is initialized with
// it.
Planet.Model.Map.Item.ItemStack itemStack = _itemStackFactory.CreateItemStack(item.item_stack);
retval.Initialize(mapEntity, itemStack, _atlasResources, _toolsService.SetupProtocolSettings);
// Repeated here because this path returns before the shared shadow step in CreateMapEntity.
retval.SetOptionsConditionForShadow(_options.EnableShadowProjector);
return retval;
}

private Planet.View.Entity.IEggEntityView CreateEggItem(protocol.pMapEntity mapEntity)
{
// A metadata of 0 gives a plain egg view with no item stack. Any other value gives a spawn egg
// view. Both still receive Initialize(mapEntity) in CreateMapEntity afterwards.
if (mapEntity.metadata == 0)
{
return Container.Resolve<Planet.View.Entity.IEggEntityView>();
}
Planet.View.Entity.ISpawnEggEntityView spawnEggEntityView = Container.Resolve<Planet.View.Entity.ISpawnEggEntityView>();
// The metadata value is passed through to the item stack unchanged, together with the fixed
// arguments 383 and 1.
spawnEggEntityView.Initialize(_itemStackFactory.CreateItemStack(383, 1, mapEntity.metadata));
return spawnEggEntityView;
}

private Planet.View.Entity.IEndermanMobView CreateEndermanMob()
{
return Container.Resolve<Planet.View.Entity.IEndermanMobView>();
}

private Planet.View.Entity.IFallingBlockEntityView CreateFallingBlock()
{
return Container.Resolve<Planet.View.Entity.IFallingBlockEntityView>();
}

private Planet.View.Entity.IFireballEntityView CreateFireballItem()
{
return Container.Resolve<Planet.View.Entity.IFireballEntityView>();
}

private Planet.View.Entity.IFishingHookEntityView CreateFishingHook(protocol.pMapEntity mapEntity)
{
Planet.View.Entity.IFishingHookEntityView iFishingHookEntityView = Container.Resolve<Planet.View.Entity.IFishingHookEntityView>();
// Only the local player's own hook gets a delegate to the player's tool view data. Hooks owned by
// anyone else keep whatever default the view has.
if (mapEntity.owner_id == _playerController.Id)
{
iFishingHookEntityView.FishingRodViewDataRequest = _playerController.GetToolViewData;
}
return iFishingHookEntityView;
}

private Planet.View.Entity.IGhastMobView CreateGhastMob()
{
return Container.Resolve<Planet.View.Entity.IGhastMobView>();
}

private Planet.View.Entity.IGoatlingMobView CreateGoatlingMob()
{
return Container.Resolve<Planet.View.Entity.IGoatlingMobView>();
}

private Planet.View.Entity.IGoatMobView CreateGoatMob()
{
return Container.Resolve<Planet.View.Entity.IGoatMobView>();
}

private Planet.View.Entity.IIronGolemMobView CreateIronGolem(protocol.pMapEntity mapEntity)
{
Planet.View.Entity.IIronGolemMobView retval = Container.Resolve<Planet.View.Entity.IIronGolemMobView>();
// The `as` cast yields null when the mob model does not implement ITamableMobEntity;
// UpdateTamingState then does nothing.
UpdateTamingState(retval.Mob as Model.Entity.ITamableMobEntity, mapEntity.owner_id);
return retval;
}

private Planet.View.Entity.Mobs.ILambMobView CreateLambMob()
{
return Container.Resolve<Planet.View.Entity.Mobs.ILambMobView>();
}

private Planet.View.Entity.ILightningEntityView CreateLightning()
{
return Container.Resolve<Planet.View.Entity.ILightningEntityView>();
}

private Planet.View.Entity.IMagmaCubeMobView CreateMagmaCubeMob()
{
return Container.Resolve<Planet.View.Entity.IMagmaCubeMobView>();
}

private Planet.View.Entity.IMapEntityView CreateOcelotMob(protocol.pMapEntity mapEntity, bool isBaby)
{
// The baby flag picks the kitten view, otherwise the adult ocelot view. Both are handled as
// tamable views so the taming state can be set the same way.
Planet.View.Entity.ITamableMobEntityView iTamableMobEntityView = isBaby ? Container.Resolve<Planet.View.Entity.IOcelotKittenMobView>() : Container.Resolve<Planet.View.Entity.IOcelotMobView>();
UpdateTamingState(iTamableMobEntityView.Mob as Model.Entity.ITamableMobEntity, mapEntity.owner_id);
return iTamableMobEntityView;
}

private Planet.View.Entity.IOstrichBabyMobView CreateOstrichBabyMobView()
{
return Container.Resolve<Planet.View.Entity.IOstrichBabyMobView>();
}

private Planet.View.Entity.IOstrichMobView CreateOstrichMob()
{
return Container.Resolve<Planet.View.Entity.IOstrichMobView>();
}

private Planet.View.Entity.IPigletMobView CreatePigletMob()
{
return Container.Resolve<Planet.View.Entity.IPigletMobView>();
}

private Planet.View.Entity.IPigMobView CreatePigMob()
{
return Container.Resolve<Planet.View.Entity.IPigMobView>();
}

private Planet.View.Entity.IRabbitMobView CreateRabbitChildMob()
{
return Container.Resolve<Planet.View.Entity.IRabbitChildMobView>();
}

private Planet.View.Entity.IRabbitMobView CreateRabbitMob()
{
return Container.Resolve<Planet.View.Entity.IRabbitMobView>();
}

private Planet.View.Entity.IScorpionMobView CreateScorpionMob()
{
return Container.Resolve<Planet.View.Entity.IScorpionMobView>();
}

private Planet.View.Entity.ISheepMobView CreateSheepMob()
{
return Container.Resolve<Planet.View.Entity.ISheepMobView>();
}

private Planet.View.Entity.ISilverfishMobView CreateSilverfishMob()
{
return Container.Resolve<Planet.View.Entity.ISilverfishMobView>();
}

private Planet.View.Entity.ISkeletonMobView CreateSkeletonMob()
{
return Container.Resolve<Planet.View.Entity.ISkeletonMobView>();
}

private Planet.View.Entity.ISlimeMobView CreateSlimeMob()
{
return Container.Resolve<Planet.View.Entity.ISlimeMobView>();
}

private Planet.View.Entity.ISnowballEntityView CreateSnowballItem()
{
return Container.Resolve<Planet.View.Entity.ISnowballEntityView>();
}

private Planet.View.Entity.ISpiderMobView CreateSpiderMob()
{
return Container.Resolve<Planet.View.Entity.ISpiderMobView>();
}

private Planet.View.Entity.ISplashEntityView CreateSplashPotion(protocol.pMapEntity mapEntity)
{
Planet.View.Entity.ISplashEntityView iSplashEntityView = Container.Resolve<Planet.View.Entity.ISplashEntityView>();
// Builds the potion's item stack from the fixed arguments 438 and 1 plus the entity's metadata,
// and hands the raw message to the view as well.
iSplashEntityView.Initialize(_itemStackFactory.CreateItemStack(438, 1, mapEntity.metadata), mapEntity);
return iSplashEntityView;
}

private Planet.View.Entity.ITNTItemView CreateTNTItem()
{
return Container.Resolve<Planet.View.Entity.ITNTItemView>();
}

private Planet.View.Entity.ITraderEntityView CreateTrader()
{
return Container.Resolve<Planet.View.Entity.ITraderEntityView>();
}

private Planet.View.Entity.IUnknownMobView CreateUnknownMob()
{
return Container.Resolve<Planet.View.Entity.IUnknownMobView>();
}

private Planet.View.Entity.IUnknownProjectileEntityView CreateUnknownProjectileEntity()
{
return Container.Resolve<Planet.View.Entity.IUnknownProjectileEntityView>();
}

private Planet.View.Entity.IWitchMobView CreateWitchMob()
{
return Container.Resolve<Planet.View.Entity.IWitchMobView>();
}

private Planet.View.Entity.IMapEntityView CreateWolfMob(protocol.pMapEntity mapEntity, bool isBaby)
{
// Same pattern as CreateOcelotMob, with the wolfling view for babies.
Planet.View.Entity.ITamableMobEntityView iTamableMobEntityView = isBaby ? Container.Resolve<Planet.View.Entity.IWolflingMobView>() : Container.Resolve<Planet.View.Entity.IWolfMobView>();
UpdateTamingState(iTamableMobEntityView.Mob as Model.Entity.ITamableMobEntity, mapEntity.owner_id);
return iTamableMobEntityView;
}

private Planet.View.Entity.IZombieBabyMobView CreateZombieBabyMob()
{
return Container.Resolve<Planet.View.Entity.IZombieBabyMobView>();
}

private Planet.View.Entity.IZombieMobView CreateZombieMob()
{
return Container.Resolve<Planet.View.Entity.IZombieMobView>();
}

private Planet.View.Entity.IZombiePigmanBabyMobView CreateZombiePigmanBabyMob()
{
return Container.Resolve<Planet.View.Entity.IZombiePigmanBabyMobView>();
}

private Planet.View.Entity.IZombiePigmanMobView CreateZombiePigmanMob()
{
return Container.Resolve<Planet.View.Entity.IZombiePigmanMobView>();
}

/// <summary>
/// The local player's id is tested first. With a player id of 42: owner 42 gives TamedByMe, owner 0
/// gives Wild, and owner 7 gives TamedByOtherPlayer. An owner id equal to the player id yields
/// TamedByMe even when both are 0.
/// </summary>
private TamingState GetTamingState(long ownerId)
{
if (ownerId != _playerController.Id)
{
// Zero marks an unowned entity, but only once it has already failed to match the local player's
// id.
if (ownerId == 0)
{
return TamingState.Wild;
}
return TamingState.TamedByOtherPlayer;
}
return TamingState.TamedByMe;
}

private void UpdateTamingState(Model.Entity.ITamableMobEntity tamableMobEntity, long ownerId)
{
// Skips null, which happens when the view's mob model is not tamable; the state is then left
// unchanged.
if (tamableMobEntity != null)
{
tamableMobEntity.TamingState = GetTamingState(ownerId);
}
}
}
}
