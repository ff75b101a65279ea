/*
 * Registers the singleplayer game's services with a Zenject container: players, mobs and their AI
 * tasks, action processors, status effects, mob generators, biomes, decorators, tile entities,
 * projectiles and save-file services. Many contracts are looked up by a string id built from an
 * enum name through WithId, so a consumer must build exactly the same string to resolve one.
 * Lifetimes decide sharing: AsSingle and AsCached entries hand out one cached instance, while
 * AsTransient builds a new object on every resolve, which is how each mob, AI task, projectile and
 * tile entity gets its own state. Several contracts have more than one binding, chosen by
 * Zenjector conditions on the injection chain such as the game type's name, so creative, survival
 * and tutorial contexts can get different servers and action services from this one installer.
 */
using Planet.Controller;
using Planet.Controller.Game.Module;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Model.DamageSource;
using Planet.Enums;
using Planet.Model.Singleplayer.Consume;
using Planet.Model.Singleplayer.Craft;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Age;
using Planet.Model.Singleplayer.Entity.Breeding;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Food;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Scripts.Enums;
using Planet.Service;
using Planet.Service.ChunkContent;
using Planet.Service.Collision;
using Planet.Service.Map;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Service.SinglePlayer.ActionProcessor;
using Planet.Service.SinglePlayer.MobPatternChecker;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock;
using Planet.Service.Singleplayer.ChunkContent;
using Planet.Service.Singleplayer.ChunkContent.Biome;

using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Singleplayer.EntityProcessor;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.Singleplayer.TileEntityProcessor;
using Planet.Service.Singleplayer.UpdateBlockService;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tutorial;
using Planet.Tools;
using Planet.Tools.FileProcessing;
using Planet.View.Entity;
using System;
using Zenject;
using Zenjector;
using IMobGenerator = Planet.Service.Singleplayer.MobGenerator.IMobGenerator;
using ActionType = protocol.pMessage.Type;
using StatusEffectType = protocol.pStatusEffectType;

namespace Planet.DI
{
    /// <summary>
    /// Zenject's static Installer&lt;SingleplayerInstaller&gt;.Install(container) creates this
    /// installer and calls InstallBindings; the class keeps no state of its own and only writes
    /// bindings into Container.
    /// </summary>
    public class SingleplayerInstaller : Installer<SingleplayerInstaller>
    {
        /// <summary>
        /// Only records bindings; no object is built while this runs. Instances are made when
        /// something first resolves a contract, so each bound class's constructor dependencies must
        /// be registered in the container by then, though not necessarily above the line that binds
        /// it.
        /// </summary>
        public override void InstallBindings()
        {
            // AsCached keeps one hunger object for this binding alone; the IComponent binding of
            // SingleplayerHunger for the survival player further down keeps its own cache, so an
            // ISingleplayerHunger injected elsewhere and the player's hunger component are two
            // separate instances.
            Container.Bind<ISingleplayerHunger>().To<SingleplayerHunger>().AsCached();
            // Breath, burning and cactus collision are transient, so every injection builds a new
            // object and no per-entity state is shared between two entities. The same classes are
            // bound again as IComponent for living entities near the end of this method.
            Container.Bind<ISingleplayerBreath>().To<SingleplayerBreath>().AsTransient();
            Container.Bind<ISingleplayerBurning>().To<SingleplayerBurning>().AsTransient();
            Container.Bind<ICactusCollision>().To<CactusCollision>().AsTransient();
            Container.Bind<ISingleplayerFoodService>().To<SingleplayerFoodService>().AsSingle();
            Container.Bind<ISingleplayerConsumeItemService>().To<SingleplayerConsumeItemService>().AsSingle();
            Container.Bind<ISingleplayerRecipesFactory>().To<SingleplayerRecipesFactory>().AsSingle();
            // Every mob contract from here to the Scorpion line is transient: each resolve yields
            // a fresh mob with its own health, position and components. Changing one of them to
            // AsSingle would make all mobs of that kind the same object.
            Container.Bind<ICalf>().To<Calf>().AsTransient();
            Container.Bind<IRabbit>().To<Rabbit>().AsTransient();
            Container.Bind<IRabbitChild>().To<RabbitChild>().AsTransient();
            Container.Bind<IOcelot>().To<Ocelot>().AsTransient();
            Container.Bind<IOcelotKitten>().To<OcelotKitten>().AsTransient();
            Container.Bind<IChick>().To<Chick>().AsTransient();
            Container.Bind<IChicken>().To<Chicken>().AsTransient();
            Container.Bind<ICow>().To<Cow>().AsTransient();
            Container.Bind<IDog>().To<Dog>().AsTransient();
            Container.Bind<IFoal>().To<Foal>().AsTransient();
            Container.Bind<IHorse>().To<Horse>().AsTransient();
            Container.Bind<ILamb>().To<Lamb>().AsTransient();
            Container.Bind<IPig>().To<Pig>().AsTransient();
            Container.Bind<IPiglet>().To<Piglet>().AsTransient();
            Container.Bind<IPumpkinHead>().To<PumpkinHead>().AsTransient();
            Container.Bind<ISheep>().To<Sheep>().AsTransient();
            Container.Bind<ISpider>().To<Spider>().AsTransient();
            Container.Bind<ITurkey>().To<Turkey>().AsTransient();
            Container.Bind<IWolf>().To<Wolf>().AsTransient();
            Container.Bind<IZombie>().To<Zombie>().AsTransient();
            Container.Bind<IZombiePigman>().To<ZombiePigman>().AsTransient();
            Container.Bind<IZombiePigmanBaby>().To<ZombiePigmanBaby>().AsTransient();
            Container.Bind<ISkeleton>().To<Skeleton>().AsTransient();
            Container.Bind<IBlaze>().To<Blaze>().AsTransient();
            Container.Bind<ICreeper>().To<Creeper>().AsTransient();
            Container.Bind<IZombieBaby>().To<ZombieBaby>().AsTransient();
            Container.Bind<ISlime>().To<Slime>().AsTransient();
            Container.Bind<IWitch>().To<Witch>().AsTransient();
            Container.Bind<IEnderman>().To<Enderman>().AsTransient();
            // Lightning is transient as well, so each resolve gives a separate lightning object
            // rather than one reused instance.
            Container.Bind<ISingleplayerLightning>().To<SingleplayerLightning>().AsTransient();
            Container.Bind<ISilverfish>().To<Silverfish>().AsTransient();
            Container.Bind<IGhast>().To<Ghast>().AsTransient();
            Container.Bind<IIronGolem>().To<IronGolem>().AsTransient();
            Container.Bind<IMagmaCube>().To<MagmaCube>().AsTransient();
            Container.Bind<ICamel>().To<Camel>().AsTransient();
            Container.Bind<ICamelBaby>().To<CamelBaby>().AsTransient();
            Container.Bind<IOstrichBaby>().To<OstrichBaby>().AsTransient();
            Container.Bind<IGoat>().To<Goat>().AsTransient();
            Container.Bind<IGoatling>().To<Goatling>().AsTransient();
            Container.Bind<IOstrich>().To<Ostrich>().AsTransient();
            Container.Bind<IScorpion>().To<Scorpion>().AsTransient();
            // The id is the name of GameMode.Singleplayer, so only an injection asking for
            // ITimeController with that exact id gets this class. Being transient, each such
            // injection holds its own time controller instead of sharing one.
            Container.Bind<ITimeController>()
                .WithId(GameMode.Singleplayer.ToString())
                .To<SingleplayerTimeController>()
                .AsTransient();

            // Both player kinds are single, so every consumer in this container sees the same
            // creative player and the same survival player. Their inventory and hunger arrive as
            // IComponent bindings conditioned on these player interfaces near the end of this
            // method.
            Container.Bind<ICreativeSingleplayerPlayer>().To<CreativeSingleplayerPlayer>().AsSingle();
            Container.Bind<ISurvivalSingleplayerPlayer>().To<SurvivalSingleplayerPlayer>().AsSingle();
            // The player factory and the player holder are single, so all services that look up
            // the current player through the holder read the same shared object.
            Container.Bind<ISingleplayerPlayerFactory>().To<SingleplayerPlayerFactory>().AsSingle();
            Container.Bind<ISingleplayerPlayerHolder>().To<SingleplayerPlayerHolder>().AsSingle();
            // Block updating, block placing and mob generation services are single; the mob
            // generation service is separate from the per-mob IMobGenerator bindings keyed by
            // entity type further down.
            Container.Bind<IUpdateBlockService>().To<UpdateBlockService>().AsSingle();
            Container.Bind<ISingleplayerPutBlockService>().To<SingleplayerPutBlockService>().AsSingle();
            Container.Bind<IMobGeneratorService>().To<MobGeneratorService>().AsSingle();

            // ISingleplayerServer has two bindings to different classes. The WhenAnyParentNamed
            // condition picks this creative server when the name tested is
            // GameType.SingleplayerCreative's name, and the survival server below when it is
            // GameType.SingleplayerSurvival's name.
            Container.Bind<ISingleplayerServer>().To<CreativeSingleplayerServer>().AsSingle()
                .WhenAnyParentNamed(GameType.SingleplayerCreative.ToString());
            Container.Bind<ISingleplayerServer>().To<SurvivalSingleplayerServer>().AsSingle()
                .WhenAnyParentNamed(GameType.SingleplayerSurvival.ToString());

            // Falling blocks are transient, so each resolve creates a new falling-block object
            // with its own state.
            Container.Bind<ISingleplayerFallingBlock>().To<SingleplayerFallingBlock>().AsTransient();

            // Processors that differ by mode are keyed by the action name followed by the game
            // type name: ActionType.PUT_BLOCK_ACTION.ToString() + GameType.SingleplayerCreative
            // concatenates to PUT_BLOCK_ACTIONSingleplayerCreative, since adding an enum to a
            // string calls its ToString. The lookup side must build the key the same way, or the
            // resolve finds no binding.
            Container.Bind<IBaseActionProcess>().WithId(ActionType.PUT_BLOCK_ACTION.ToString() + GameType.SingleplayerCreative)
                .To<CreativePutBlockProcess>()
                .AsSingle();
            // The survival counterpart uses the same action name with the SingleplayerSurvival
            // suffix, giving PUT_BLOCK_ACTIONSingleplayerSurvival.
            Container.Bind<IBaseActionProcess>().WithId(ActionType.PUT_BLOCK_ACTION.ToString() + GameType.SingleplayerSurvival)
                .To<SurvivalPutBlockProcess>()
                .AsSingle();
            // Hand actions are split by game type in the same way, with the creative and survival
            // processors under the HAND_ACTION name plus each suffix.
            Container.Bind<IBaseActionProcess>()
                .WithId(ActionType.HAND_ACTION.ToString() + GameType.SingleplayerCreative)
                .To<CreativeHandActionProcessor>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>()
                .WithId(ActionType.HAND_ACTION.ToString() + GameType.SingleplayerSurvival)
                .To<SurvivalHandActionProcessor>()
                .AsSingle();
            // From here on, actions handled the same way in both modes are keyed by the bare
            // action name, for example ENTITY_COMMAND_ACTION, with no game type suffix, so one
            // processor serves both creative and survival.
            Container.Bind<IBaseActionProcess>().WithId(ActionType.ENTITY_COMMAND_ACTION.ToString())
                .To<EntityCommandActionProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.APPLY_ITEM_TO_BLOCK_ACTION.ToString())
                .To<ApplyItemToBlockProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.MOVE_INVENTORY_ITEM_ACTION.ToString())
                .To<MoveInventoryItemProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.CHANGE_ARMOR_ACTION.ToString())
                .To<ChangeArmorProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.APPLY_ITEM_TO_ENTITY_ACTION.ToString())
                .To<ApplyItemToEntityProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.SHOOT_ACTION.ToString())
                .To<ShootActionProcess>()
                .AsSingle();
            // Opening and closing a block entity map to the same class under two ids. AsCached
            // keeps one instance per binding, so the OPEN and CLOSE ids each resolve to their own
            // OpenCloseBlockEntityProcess object.
            Container.Bind<IBaseActionProcess>().WithId(ActionType.OPEN_BLOCK_ENTITY_ACTION.ToString())
                .To<OpenCloseBlockEntityProcess>()
                .AsCached();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.CLOSE_BLOCK_ENTITY_ACTION.ToString())
                .To<OpenCloseBlockEntityProcess>()
                .AsCached();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.PICK_ITEM_ACTION.ToString())
                .To<PickItemProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.DROP_ITEM_ACTION.ToString())
                .To<DropItemProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.CRAFT_ITEM_ACTION.ToString())
                .To<CraftItemProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.HIT_ENTITY_ACTION.ToString())
                .To<HitEntityProcess>()
                .AsSingle();
            // Consume and respawn keep the bare-name key like the shared processors above; each is
            // single, so one processor object handles every such action in this container.
            Container.Bind<IBaseActionProcess>().WithId(ActionType.CONSUME_HAND_ITEM_ACTION.ToString())
               .To<ConsumeHandItemProcess>()
               .AsSingle();
            Container.Bind<IBaseActionProcess>().WithId(ActionType.RESPAWN_ACTION.ToString())
               .To<RespawnProcess>()
               .AsSingle();
            // Use-block is the third action split by mode, keyed as USE_BLOCK_ACTION plus the
            // creative or survival game type name, matching the put-block and hand-action pattern.
            Container.Bind<IBaseActionProcess>()
                .WithId(ActionType.USE_BLOCK_ACTION.ToString() + GameType.SingleplayerCreative)
                .To<CreativeUseBlockProcess>()
                .AsSingle();
            Container.Bind<IBaseActionProcess>()
                .WithId(ActionType.USE_BLOCK_ACTION.ToString() + GameType.SingleplayerSurvival)
                .To<SurvivalUseBlockProcess>()
                .AsSingle();

            // The tile entity factory is single; the tile entity classes themselves are bound
            // transient by TileEntityType name further down, so each block entity it builds is a
            // separate object.
            Container.Bind<ISingleplayerTileEntityFactory>().To<SingleplayerTileEntityFactory>().AsSingle();

            // The status effect service, entity factory and damage source library are single,
            // shared by every entity and action processor that injects them.
            Container.Bind<IStatusEffectService>().To<StatusEffectService>().AsSingle();
            Container.Bind<ISingleplayerEntityFactory>().To<SingleplayerEntityFactory>().AsSingle();
            Container.Bind<IDamageSourceLibrary>().To<DamageSourceLibrary>().AsSingle();
            // Breeding and age are transient, a new object per injection; they are also bound as
            // IComponent for ageable entities near the end of this method.
            Container.Bind<ISingleplayerBreeding>().To<SingleplayerBreeding>().AsTransient();
            Container.Bind<ISingleplayerAge>().To<SingleplayerAge>().AsTransient();
            // Weather is single, so every consumer in this container reads and changes one weather
            // state.
            Container.Bind<IWeatherService>().To<WeatherService>().AsSingle();

            // status effects
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.POISON.ToString()).To<PoisonEffect>().AsTransient();
            // Each status effect is transient and keyed by the name of its protocol status effect
            // type, so every resolve gets a new effect object whose timer or strength is not
            // shared with another entity's effect.
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.STRENGTH.ToString()).To<StrengthStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.ABSORPTION.ToString()).To<AbsorptionStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.DAMAGE_RESISTANCE.ToString()).To<DamageResistStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.REGENERATION.ToString()).To<RegenerationEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.HUNGER.ToString()).To<HungerEffect>().AsTransient();

            // The key is the protocol enum name, not the class name: INSTANT_HEALTH resolves
            // HealingStatusEffect, INSTANT_DAMAGE resolves HarmingStatusEffect, and further down
            // MOVEMENT_SPEED gives SwiftnessStatusEffect and JUMP_BOOST gives LeapingStatusEffect.
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.INSTANT_HEALTH.ToString()).To<HealingStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.INSTANT_DAMAGE.ToString()).To<HarmingStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.NIGHT_VISION.ToString()).To<NightVisionStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.INVISIBILITY.ToString()).To<InvisibilityStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.MOVEMENT_SPEED.ToString()).To<SwiftnessStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.SLOWNESS.ToString()).To<SlownessStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.JUMP_BOOST.ToString()).To<LeapingStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.WEAKNESS.ToString()).To<WeaknessStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.FIRE_RESISTANCE.ToString()).To<FireResistStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.WATER_BREATHING.ToString()).To<WaterBreathStatusEffect>().AsTransient();
            Container.Bind<IStatusEffect>().WithId(StatusEffectType.NAUSEA.ToString()).To<NauseaStatusEffect>().AsTransient();

            //generator
            Container.Bind<IMobGenerator>().WithId(EntityType.Rabbit.ToString()).To<RabbitGenerator>().AsCached();
            // Slime and magma cube share SlimeGenerator; the EntityType passed through
            // WithArguments reaches its constructor and is the only thing telling the two apart.
            // AsCached keeps one instance per binding, so each id has its own generator holding
            // its own argument.
            Container.Bind<IMobGenerator>().WithId(EntityType.Slime.ToString()).To<SlimeGenerator>().AsCached()
                .WithArguments(EntityType.Slime);
            Container.Bind<IMobGenerator>().WithId(EntityType.MagmaCube.ToString()).To<SlimeGenerator>().AsCached()
                .WithArguments(EntityType.MagmaCube);
            // Zombie and zombie pigman use their own generator classes and take no extra argument,
            // unlike the shared generators around them.
            Container.Bind<IMobGenerator>().WithId(EntityType.Zombie.ToString()).To<ZombieGenerator>().AsCached();
            Container.Bind<IMobGenerator>().WithId(EntityType.ZombiePigman.ToString()).To<ZombiePigmanGenerator>().AsCached();
            // DefaultMobGenerator serves every remaining mob. Each binding passes the EntityType
            // matching its id and, being cached per binding, gets a separate instance; the Cow id,
            // for example, resolves a DefaultMobGenerator built with EntityType.Cow. An id and
            // argument that disagree would make that id produce another mob.
            Container.Bind<IMobGenerator>().WithId(EntityType.Cow.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Cow);
            Container.Bind<IMobGenerator>().WithId(EntityType.Pig.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Pig);
            Container.Bind<IMobGenerator>().WithId(EntityType.Sheep.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Sheep);
            Container.Bind<IMobGenerator>().WithId(EntityType.Spider.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Spider);
            Container.Bind<IMobGenerator>().WithId(EntityType.Creeper.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Creeper);
            Container.Bind<IMobGenerator>().WithId(EntityType.Chicken.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Chicken);
            Container.Bind<IMobGenerator>().WithId(EntityType.Chick.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Chick);
                Container.Bind<IMobGenerator>().WithId(EntityType.Skeleton.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Skeleton);
            Container.Bind<IMobGenerator>().WithId(EntityType.ZombieBaby.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.ZombieBaby);
            Container.Bind<IMobGenerator>().WithId(EntityType.Witch.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Witch);
            Container.Bind<IMobGenerator>().WithId(EntityType.Blaze.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Blaze);
            Container.Bind<IMobGenerator>().WithId(EntityType.Enderman.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Enderman);
            Container.Bind<IMobGenerator>().WithId(EntityType.Ocelot.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Ocelot);
            Container.Bind<IMobGenerator>().WithId(EntityType.OcelotKitten.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.OcelotKitten);
            Container.Bind<IMobGenerator>().WithId(EntityType.Ghast.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Ghast);
            Container.Bind<IMobGenerator>().WithId(EntityType.Silverfish.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Silverfish);
            Container.Bind<IMobGenerator>().WithId(EntityType.Wolf.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Wolf);
            Container.Bind<IMobGenerator>().WithId(EntityType.IronGolem.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.IronGolem);
            Container.Bind<IMobGenerator>().WithId(EntityType.Camel.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Camel);
            Container.Bind<IMobGenerator>().WithId(EntityType.Goat.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Goat);
            Container.Bind<IMobGenerator>().WithId(EntityType.Ostrich.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Ostrich);
            Container.Bind<IMobGenerator>().WithId(EntityType.Scorpion.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.Scorpion);
            Container.Bind<IMobGenerator>().WithId(EntityType.OstrichBaby.ToString()).To<DefaultMobGenerator>().AsCached()
                .WithArguments(EntityType.OstrichBaby);

            // infinity effects
            Container.Bind<InfinityStatusEffect>().WithId(StatusEffectType.INVISIBILITY.ToString())
                .To<InfinityInvisibilityStatusEffect>().AsTransient();
            // Infinity effects use the InfinityStatusEffect contract rather than IStatusEffect,
            // keyed by the same status effect names. Only INVISIBILITY, REGENERATION, STRENGTH and
            // MOVEMENT_SPEED are bound on it, so resolving any other name on this contract finds
            // no binding.
            Container.Bind<InfinityStatusEffect>().WithId(StatusEffectType.REGENERATION.ToString())
                .To<InfinityRegenerationStatusEffect>().AsTransient();
            Container.Bind<InfinityStatusEffect>().WithId(StatusEffectType.STRENGTH.ToString())
                .To<InfinityStrengthStatusEffect>().AsTransient();
            Container.Bind<InfinityStatusEffect>().WithId(StatusEffectType.MOVEMENT_SPEED.ToString())
                .To<InfinitySwiftnessStatusEffect>().AsTransient();

            // entity processors
            Container.Bind<IEntityProcessor>().WithId(EntityType.Cow.ToString())
                .To<CowProcessor>().AsSingle();
            // Cow and sheep each have their own processor class bound single, one object per
            // container for each.
            Container.Bind<IEntityProcessor>().WithId(EntityType.Sheep.ToString())
                .To<SheepProcessor>().AsSingle();
            // FeedEntityProcessor is bound under eight entity names: Pig, Ocelot, Wolf, Rabbit,
            // Chicken, Goat, Camel and Ostrich. AsCached keeps a separate instance for each
            // binding, so each of these ids resolves its own processor object.
            Container.Bind<IEntityProcessor>().WithId(EntityType.Pig.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Ocelot.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Wolf.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Rabbit.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Chicken.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Goat.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Camel.ToString())
                .To<FeedEntityProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Ostrich.ToString())
                .To<FeedEntityProcessor>().AsCached();
            // ChildProcessor covers the nine young entity types from Piglet through OstrichBaby,
            // again one cached instance per id. An entity type named nowhere in this block has no
            // IEntityProcessor binding under its name.
            Container.Bind<IEntityProcessor>().WithId(EntityType.Piglet.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Calf.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Lamb.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.RabbitChild.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Chick.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.OcelotKitten.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.Wolfling.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.CamelBaby.ToString()).To<ChildProcessor>().AsCached();
            Container.Bind<IEntityProcessor>().WithId(EntityType.OstrichBaby.ToString()).To<ChildProcessor>().AsCached();

            // tile entity processors
            Container.Bind<IBedService>().To<BedService>().AsSingle();
            // Bed, fishing, tile entity, physics, explosion, splash and block tick services are
            // single, so every caller in this container works on the same service state.
            Container.Bind<IFishingService>().To<FishingService>().AsSingle();
            Container.Bind<ITileEntityService>().To<TileEntityService>().AsSingle();
            Container.Bind<IEntityPhysicsService>().To<EntityPhysicsService>().AsSingle();
            Container.Bind<IExplosionService>().To<ExplosionService>().AsSingle();
            Container.Bind<ISplashService>().To<SplashService>().AsSingle();
            Container.Bind<ITickBlocksService>().To<TickBlocksService>().AsSingle();
            // Keyed by the GameMode.Singleplayer name like the time controller above; an injection
            // without this id does not receive this binding.
            Container.Bind<ICoordinatesOffsetService>()
                .WithId(GameMode.Singleplayer.ToString())
                .To<SingleplayerCoordinatesOffsetService>()
                .AsSingle();

            // collision services
            Container.Bind<ISingleplayerCollisionEntityService>().To<SingleplayerCollisionEntityService>().AsSingle();
            // Both collision services are single, so entity and block collision checks go through
            // one shared object each.
            Container.Bind<ISingleplayerCollisionBlockService>().To<SingleplayerCollisionBlockService>().AsSingle();

            //ai
            Container.Bind<IRandomPositionGenerator>().To<RandomPositionGenerator>().AsTransient();
            // AI tasks are transient: every mob that builds its task list gets its own task
            // objects, holding that mob's targets and timers. Binding one of them single would
            // make the same task object serve every mob that injects it.
            Container.Bind<IEntityAIBeg>().To<EntityAIBeg>().AsTransient();
            Container.Bind<IEntityAIOwnerHurtByTarget>().To<EntityAIOwnerHurtByTarget>().AsTransient();
            Container.Bind<IEntityAIOwnerHurtTarget>().To<EntityAIOwnerHurtTarget>().AsTransient();
            Container.Bind<IEntityAITargetNonTamed>().To<EntityAITargetNonTamed>().AsTransient();
            Container.Bind<IEntityAIOcelotSit>().To<EntityAIOcelotSit>().AsTransient();
            Container.Bind<IEntityAISit>().To<EntityAISit>().AsTransient();
            Container.Bind<IEntityAIFollowOwner>().To<EntityAIFollowOwner>().AsTransient();
            Container.Bind<IEntityAITakeBlock>().To<EntityAITakeBlock>().AsTransient();
            Container.Bind<IEntityAIPlaceBlock>().To<EntityAIPlaceBlock>().AsTransient();
            Container.Bind<IEntityAIPanic>().To<EntityAIPanic>().AsTransient();
            Container.Bind<IEntityAISwimming>().To<EntityAISwimming>().AsTransient();
            Container.Bind<IEntityAIMate>().To<EntityAIMate>().AsTransient();
            Container.Bind<IEntityAIEatGrass>().To<EntityAIEatGrass>().AsTransient();
            Container.Bind<IEntityAIWander>().To<EntityAIWander>().AsTransient();
            Container.Bind<IEntityAIAvoidEntity>().To<EntityAIAvoidEntity>().AsTransient();
            Container.Bind<IEntityAIRaidFarm>().To<EntityAIRaidFarm>().AsTransient();
            Container.Bind<IEntityAICreeperExplosion>().To<EntityAICreeperExplosion>().AsTransient();
            Container.Bind<IEntityAISlimeFloat>().To<EntityAISlimeFloat>().AsTransient();
            Container.Bind<IEntityAIRandomFace>().To<EntityAIRandomFace>().AsTransient();
            Container.Bind<IEntityAIHop>().To<EntityAIHop>().AsTransient();
            Container.Bind<ISlimeAIAttack>().To<SlimeAIAttack>().AsTransient();
            Container.Bind<IEntityAIFindPlayer>().To<EntityAIFindPlayer>().AsTransient();
            Container.Bind<IEntityAIWatchClosest>().To<EntityAIWatchClosest>().AsTransient();
            Container.Bind<IEntityAILookIdle>().To<EntityAILookIdle>().AsTransient();
            Container.Bind<IEntityAITempt>().To<EntityAITempt>().AsTransient();
            // Entity senses are transient too, so each mob keeps its own sensing state rather than
            // sharing one with other mobs.
            Container.Bind<IEntitySenses>().To<EntitySenses>().AsTransient();
            Container.Bind<IEntityAILeapAtTarget>().To<EntityAILeapAtTarget>().AsTransient();
            Container.Bind<IEntityAIHurtByTarget>().To<EntityAIHurtByTarget>().AsTransient();
            Container.Bind<IEntityAIHurtByAggressor>().To<EntityAIHurtByAggressor>().AsTransient();
            Container.Bind<IEntityAITargetAggressor>().To<EntityAITargetAggressor>().AsTransient();
            Container.Bind<IEntityAIFleeSun>().To<EntityAIFleeSun>().AsTransient();
            Container.Bind<IEntityAIRestrictSun>().To<EntityAIRestrictSun>().AsTransient();
            Container.Bind<IEntityAINearestAttackableTarget>().To<EntityAINearestAttackableTarget>().AsTransient();
            Container.Bind<IEntityAIMoveTowardsRestriction>().To<EntityAIMoveTowardsRestriction>().AsTransient();
            Container.Bind<IEntityAIAttackOnCollide>().To<EntityAIAttackOnCollide>().AsTransient();
            Container.Bind<IEntityAINearestAttackableTargetByLightLevel>().To<EntityAINearestAttackableTargetByLightLevel>()
                .AsTransient();
            Container.Bind<IEntityAIDoorInteract>().To<EntityAIDoorInteract>().AsTransient();
            Container.Bind<IEntityAIBreakDoor>().To<EntityAIBreakDoor>().AsTransient();
            Container.Bind<IEntityAIFollowParent>().To<EntityAIFollowParent>().AsTransient();
            Container.Bind<IEntityAIArrowAttack>().To<EntityAIArrowAttack>().AsTransient();
            Container.Bind<IEntityAIHideInStone>().To<EntityAIHideInStone>().AsTransient();
            Container.Bind<IEntityAISummonSilverfish>().To<EntityAISummonSilverfish>().AsTransient();
            Container.Bind<IWitchAIPotionsAttack>().To<WitchAIPotionsAttack>().AsTransient();
            Container.Bind<IWitchAIStatusEffects>().To<WitchAIStatusEffects>().AsTransient();
            Container.Bind<IGhastAIFireballAttack>().To<GhastAIFireballAttack>().AsTransient();
            Container.Bind<IGhastAILookAround>().To<GhastAILookAround>().AsTransient();
            Container.Bind<IGhastAIRandomFly>().To<GhastAIRandomFly>().AsTransient();
            Container.Bind<IBlazeAIFireballAttack>().To<BlazeAIFireballAttack>().AsTransient();
            // Persisting entities is single, unlike the transient AI tasks around it, so all
            // callers share one persistence service.
            Container.Bind<IPersistEntityService>().To<PersistEntityService>().AsSingle();
            Container.Bind<IEntityAIMoveTowardsTarget>().To<EntityAiMoveTowardsTarget>().AsTransient();

            //nbt
            Container.Bind<INbtFileService>().To<NbtFileService>().AsSingle();
            // The NBT file service, auto saver, chunk provider and mob AI task factory are single,
            // so saving and chunk loading go through one shared object each.
            Container.Bind<IAutoSaver>().To<AutoSaver>().AsSingle();
            Container.Bind<ISingleplayerChunkProvider>().To<SingleplayerChunkProvider>().AsSingle();
            Container.Bind<IMobAITaskFactory>().To<MobAITaskFactory>().AsSingle();

            // Tile entity processors for the furnace and brewing stand are single and keyed by
            // protocol block entity type names.
            Container.Bind<ITileEntityProcessor>().WithId(protocol.pBlockEntityType.FURNACE.ToString()).To<FurnaceEntityProcessor>().AsSingle();
            Container.Bind<ITileEntityProcessor>().WithId(protocol.pBlockEntityType.BREWING_STAND.ToString()).To<BrewingStandEntityProcessor>().AsSingle();
            // This id is the literal string Inventory rather than a name from the protocol enum,
            // so the lookup must pass that same literal to reach InventoryEntityProcessor.
            Container.Bind<ITileEntityProcessor>().WithId("Inventory").To<InventoryEntityProcessor>().AsSingle();

            // Eight IApplyToBlock bindings share one contract with no id or condition. Zenject
            // returns all eight when a List<IApplyToBlock> is injected, while injecting a single
            // IApplyToBlock would match every one of them.
            Container.Bind<IApplyToBlock>().To<ApplyToolsToGround>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyFlintAndSteel>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyBucketAndBottle>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyBoneMeal>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyDye>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyArrow>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyArmor>().AsSingle();
            Container.Bind<IApplyToBlock>().To<ApplyShears>().AsSingle();

            // The living entity compositor is transient, so each entity gets its own compositor.
            Container.Bind<ILivingEntityCompositor>().To<LivingEntityCompositor>().AsTransient();
            // The IComponent bindings below form a pool limited by the Zenjector ancestor
            // condition: each line applies only to resolves under an injection into the named
            // interface. When a list of IComponent is resolved, every binding whose condition
            // holds contributes one instance.
            Container.Bind<IComponent>().To<StatusEffectFactory>().AsTransient().WhenAnyAncestorInjectInto<ILivingEntity>();
            // The undead status effect factory is bound three times, for zombie, skeleton and
            // spider; the witch gets its own factory on the next line after these.
            Container.Bind<IComponent>().To<UndeadStatusEffectFactory>().AsTransient().WhenAnyAncestorInjectInto<IZombie>();
            Container.Bind<IComponent>().To<UndeadStatusEffectFactory>().AsTransient().WhenAnyAncestorInjectInto<ISkeleton>();
            Container.Bind<IComponent>().To<UndeadStatusEffectFactory>().AsTransient().WhenAnyAncestorInjectInto<ISpider>();
            Container.Bind<IComponent>().To<WitchStatusEffectFactory>().AsTransient().WhenAnyAncestorInjectInto<IWitch>();
            // Cactus collision, burning and breath return as components for every living entity;
            // they are transient, so each entity receives new instances.
            Container.Bind<IComponent>().To<CactusCollision>().AsTransient().WhenAnyAncestorInjectInto<ILivingEntity>();
            Container.Bind<IComponent>().To<SingleplayerBurning>().AsTransient().WhenAnyAncestorInjectInto<ILivingEntity>();
            Container.Bind<IComponent>().To<SingleplayerBreath>().AsTransient().WhenAnyAncestorInjectInto<ILivingEntity>();
            // Water push applies to resolves under IMob, a narrower condition than the
            // living-entity components above.
            Container.Bind<IComponent>().To<WaterPush>().AsTransient().WhenAnyAncestorInjectInto<IMob>();
            // Age and breeding are added for ageable entities, and water damage only for the
            // enderman.
            Container.Bind<IComponent>().To<SingleplayerAge>().AsTransient().WhenAnyAncestorInjectInto<IAgeableEntity>();
            Container.Bind<IComponent>().To<SingleplayerBreeding>().AsTransient().WhenAnyAncestorInjectInto<IAgeableEntity>();
            Container.Bind<IComponent>().To<SingleplayerWaterDamage>().AsTransient().WhenAnyAncestorInjectInto<IEnderman>();
            // Taming is added only under ITameableEntity, each entity getting its own transient
            // instance.
            Container.Bind<IComponent>().To<SingleplayerTame>().AsTransient().WhenAnyAncestorInjectInto<ITameableEntity>();
            // Hunger is cached for this binding, so repeated resolves under the survival player
            // reuse one hunger component; this cache is separate from the ISingleplayerHunger
            // binding at the top.
            Container.Bind<IComponent>().To<SingleplayerHunger>().AsCached().WhenAnyAncestorInjectInto<ISurvivalSingleplayerPlayer>();
            // SingleplayerInventory receives the game type name as a constructor argument,
            // survival here and creative in the next binding. Each binding keeps its own cache, so
            // the survival and creative players never share an inventory object.
            Container.Bind<IComponent>().To<SingleplayerInventory>().AsCached()
                .WithArguments(GameType.SingleplayerSurvival.ToString())
                .WhenAnyAncestorInjectInto<ISurvivalSingleplayerPlayer>();
            Container.Bind<IComponent>().To<SingleplayerInventory>().AsCached()
                .WithArguments(GameType.SingleplayerCreative.ToString())
                .WhenAnyAncestorInjectInto<ICreativeSingleplayerPlayer>();
            // Game difficulty and the put-block mob spawner are single and shared across the
            // container.
            Container.Bind<IGameDifficulty>().To<GameDifficulty>().AsSingle();
            Container.Bind<IPutBlockMobSpawner>().To<PutBlockMobSpawner>().AsSingle();
            // IronGolemPatternChecker is the only IMobPatternChecker bound here, transient, so
            // each resolve builds a new checker.
            Container.Bind<IMobPatternChecker>().To<IronGolemPatternChecker>().AsTransient();

            //generator
            Container.Bind<IBiomeLibrary>().To<BiomeLibrary>().AsSingle();
            // Chunk provider settings are single, so every generator reading them sees the same
            // settings object.
            Container.Bind<IChunkProviderSettings>().To<ChunkProviderSettings>().AsSingle();

            // Each biome is a cached instance keyed by its BiomeType name. The byte and float
            // values go to the biome class's constructor through WithArguments, so one class
            // serves several biomes; BiomeGenOcean, for example, backs both Ocean and DeepOcean
            // with different values.
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Ocean.ToString())
                .To<BiomeGenOcean>().AsCached().WithArguments((byte) 0, -1.00f, 0.10f, 0.5f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.DeepOcean.ToString())
                .To<BiomeGenOcean>().AsCached().WithArguments((byte) 24, -1.8f, 0.10f, 0.5f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.River.ToString())
                .To<BiomeGenRiver>().AsCached().WithArguments((byte) 7, -0.5f, 0f, 0.5f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Plains.ToString())
                .To<BiomeGenPlains>().AsCached().WithArguments((byte) 1, 0.125f, 0.050f, 0.4f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.SunflowerPlains.ToString())
                .To<BiomeGenSunflowersPlains>().AsCached().WithArguments((byte) 129, 0.125f, 0.050f, 0.4f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Desert.ToString())
                .To<BiomeGenDesert>().AsCached().WithArguments((byte) 2, 0.125f, 0.050f, 0f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.DesertHills.ToString())
                .To<BiomeGenDesert>().AsCached().WithArguments((byte) 17, 0.45f, 0.300f, 0f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.DesertM.ToString())
                .To<BiomeGenDesert>().AsCached().WithArguments((byte) 130, 0.225f, 0.250f, 0f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Savanna.ToString())
                .To<BiomeGenSavanna>().AsCached().WithArguments((byte) 35, 0.125f, 0.050f, 0f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Swamp.ToString())
                .To<BiomeGenSwamp>().AsCached().WithArguments((byte) 6, -0.2f, 0.1f, 0.9f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.SwampM.ToString())
                .To<BiomeGenSwamp>().AsCached().WithArguments((byte) 134, -0.1f, 0.3f, 0.9f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.SavannaM.ToString())
                .To<BiomeGenSavannaMutated>().AsCached().WithArguments((byte) 163, 0.3625f, 1.225f, 0f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.PlateauM.ToString())
                .To<BiomeGenSavannaMutated>().AsCached().WithArguments((byte) 164, 1.05f, 1.2125001f, 0f);
            // BiomeGenMesa takes two extra bool arguments, so its six ids differ by those flags as
            // well as by the byte and float values.
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Mesa.ToString())
                .To<BiomeGenMesa>().AsCached().WithArguments((byte) 37, 0.125f, 0.050f, 0f, false, false);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MesaBryce.ToString())
                .To<BiomeGenMesa>().AsCached().WithArguments((byte) 165, 0.125f, 0.050f, 0f, true, false);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MesaPlateauF.ToString())
                .To<BiomeGenMesa>().AsCached().WithArguments((byte) 38, 1.5f, 0.025f, 0f, false, true);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MesaPlateauFM.ToString())
                .To<BiomeGenMesa>().AsCached().WithArguments((byte) 166, 0.450f, 0.300f, 0f, false, true);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MesaPlateauM.ToString())
                .To<BiomeGenMesa>().AsCached().WithArguments((byte) 167, 0.450f, 0.300f, 0f, false, false);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MesaPlateau.ToString())
                .To<BiomeGenMesa>().AsCached().WithArguments((byte) 39, 1.5f, 0.025f, 0f, false, false);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Plateau.ToString())
                .To<BiomeGenSavanna>().AsCached().WithArguments((byte) 36, 1.5f, 0.025f, 0f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Beach.ToString())
                .To<BiomeGenBeach>().AsCached().WithArguments((byte) 16, 0.0f, 0.025f, 0.4f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ColdBeach.ToString())
                .To<BiomeGenBeach>().AsCached().WithArguments((byte) 26, 0.0f, 0.025f, 0.3f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.StoneBeach.ToString())
                .To<BiomeGenStoneBeach>().AsCached().WithArguments((byte) 25, 0.1f, 0.8f, 0.3f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Forest.ToString())
                .To<BiomeGenForest>().AsCached().WithArguments((byte) 4, 0.1f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ForestHills.ToString())
                .To<BiomeGenForest>().AsCached().WithArguments((byte) 18, 0.45f, 0.3f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.BirchForest.ToString())
                .To<BiomeGenBirchForest>().AsCached().WithArguments((byte) 27, 0.1f, 0.2f, 0.6f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.BirchForestHills.ToString())
                .To<BiomeGenBirchForest>().AsCached().WithArguments((byte) 28, 0.45f, 0.3f, 0.6f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.BirchForestM.ToString())
                .To<BiomeGenBirchForestM>().AsCached().WithArguments((byte) 155, 0.1f, 0.2f, 0.6f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.BirchForestMHills.ToString())
                .To<BiomeGenBirchForestM>().AsCached().WithArguments((byte) 156, 0.55f, 0.5f, 0.6f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.RoofedForest.ToString())
                .To<BiomeGenRoofedForest>().AsCached().WithArguments((byte) 29, 0.1f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.RoofedForestM.ToString())
                .To<BiomeGenRoofedForest>().AsCached().WithArguments((byte) 157, 0.2f, 0.4f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.FlowerForest.ToString())
                .To<BiomeGenFlowerForest>().AsCached().WithArguments((byte) 132, 0.10f, 0.4f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Taiga.ToString())
                .To<BiomeGenTaiga>().AsCached().WithArguments((byte) 5, 0.2f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.TaigaHills.ToString())
                .To<BiomeGenTaiga>().AsCached().WithArguments((byte) 19, 0.45f, 0.3f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.TaigaM.ToString())
                .To<BiomeGenTaiga>().AsCached().WithArguments((byte) 133, 0.3f, 0.4f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MegaTaiga.ToString())
                .To<BiomeGenMegaTaiga>().AsCached().WithArguments((byte) 32, 0.2f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MegaTaigaHills.ToString())
                .To<BiomeGenMegaTaiga>().AsCached().WithArguments((byte) 33, 0.45f, 0.3f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MegaSpruceTaiga.ToString())
                .To<BiomeGenMegaSpurceTaiga>().AsCached().WithArguments((byte) 160, 0.2f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.MegaSpruceTaigaHills.ToString())
                .To<BiomeGenMegaSpurceTaiga>().AsCached().WithArguments((byte) 161, 0.2f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ColdTaiga.ToString())
                .To<BiomeGenColdTaiga>().AsCached().WithArguments((byte) 30, 0.2f, 0.2f, 0.4f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ColdTaigaHills.ToString())
                .To<BiomeGenColdTaiga>().AsCached().WithArguments((byte) 31, 0.45f, 0.3f, 0.4f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ColdTaigaM.ToString())
                .To<BiomeGenColdTaigaM>().AsCached().WithArguments((byte) 158, 0.2f, 0.2f, 0.4f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.Jungle.ToString())
                .To<BiomeGenJungle>().AsCached().WithArguments((byte) 21, 0.1f, 0.2f, 0.9f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.JungleEdgeM.ToString())
                .To<BiomeGenJungleEdge>().AsCached().WithArguments((byte) 151, 0.1f, 0.2f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.JungleEdge.ToString())
                .To<BiomeGenJungleEdge>().AsCached().WithArguments((byte) 23, 0.2f, 0.4f, 0.8f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.JungleHills.ToString())
                .To<BiomeGenJungle>().AsCached().WithArguments((byte) 22, 0.45f, 0.3f, 0.9f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.JungleM.ToString())
                .To<BiomeGenJungle>().AsCached().WithArguments((byte) 149, 0.2f, 0.4f, 0.9f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.IcePlains.ToString())
                .To<BiomeGenIcePlains>().AsCached().WithArguments((byte) 12, 0.125f, 0.05f, 0.5f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.IceMountains.ToString())
                .To<BiomeGenSnow>().AsCached().WithArguments((byte) 13, 0.45f, 0.3f, 0.5f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.IcePlainsSpikes.ToString())
                .To<BiomeGenIcePlainsSpikes>().AsCached().WithArguments((byte) 140, 0.425f, 0.45f, 0.5f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ExtremeHill.ToString())
                .To<BiomeGenExtremeHills>().AsCached().WithArguments((byte) 3, 1f, 0.5f, 0.3f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ExtremeJungleHills.ToString())
                .To<BiomeGenExtremeHills>().AsCached().WithArguments((byte) 20, 0.8f, 0.3f, 0.3f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ExtremeHillPlusM.ToString())
                .To<BiomeGenExtremeHills>().AsCached().WithArguments((byte) 162, 1f, 0.5f, 0.3f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ExtremeHillPlus.ToString())
                .To<BiomeGenExtremeHillsM>().AsCached().WithArguments((byte) 34, 1f, 0.5f, 0.3f);
            Container.Bind<IBiomeGenBase>().WithId(BiomeType.ExtremeHillM.ToString())
                .To<BiomeGenExtremeHillsM>().AsCached().WithArguments((byte) 131, 1f, 0.5f, 0.3f);

            // Decorators are cached instances keyed by DecoratorType name, one object per id
            // reused for every chunk that requests it.
            Container.Bind<IDecorator>().WithId(DecoratorType.Snow.ToString())
                .To<SnowDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.Grass.ToString())
                .To<GrassDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.Flower.ToString())
                .To<FlowerDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.Cactus.ToString())
                .To<CactusDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.StandardTree.ToString())
                .To<StandardTreeDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.MegaJungle.ToString())
                .To<MegaJungleTreeDecorator>().AsCached();
            // Birch and MegaBirch share BirchDecorator and differ only in the bool passed through
            // WithArguments, false for Birch and true for MegaBirch; being cached per binding,
            // each id keeps its own instance.
            Container.Bind<IDecorator>().WithId(DecoratorType.Birch.ToString())
                .To<BirchDecorator>().AsCached().WithArguments(false);
            Container.Bind<IDecorator>().WithId(DecoratorType.MegaBirch.ToString())
                .To<BirchDecorator>().AsCached().WithArguments(true);
            // MegaPineTree and MegaSpurceTree share MegaPineTreeDecorator the same way, told apart
            // only by the false or true argument.
            Container.Bind<IDecorator>().WithId(DecoratorType.MegaPineTree.ToString())
                .To<MegaPineTreeDecorator>().AsCached().WithArguments(false);
            Container.Bind<IDecorator>().WithId(DecoratorType.MegaSpurceTree.ToString())
                .To<MegaPineTreeDecorator>().AsCached().WithArguments(true);
            Container.Bind<IDecorator>().WithId(DecoratorType.HugeMushroom.ToString())
                .To<HugeMushroomDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.HighTree.ToString())
                .To<HighTreeDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.CanopyTree.ToString())
                .To<CanopyTreeDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.ShrubTree.ToString())
                .To<ShrubTreeDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.Mineable.ToString())
                .To<WorldGenMinable>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.SavannaTree.ToString())
                .To<SavannaTreeDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.DeadBush.ToString())
                .To<DeadBushDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.SugarCane.ToString())
                .To<SugarCaneDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.Mushroom.ToString())
                .To<MushroomDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.DoublePlants.ToString())
                .To<WorldGenDoublePlants>().AsCached();

            Container.Bind<IDecorator>().WithId(DecoratorType.IceSpikes.ToString())
                .To<IceSpikeDecorator>().AsCached();
            Container.Bind<IDecorator>().WithId(DecoratorType.IcePath.ToString())
                .To<IcePathDecorator>().AsCached();

            // The decorator factory is single, shared by all callers in this container.
            Container.Bind<IDecoratorFactory>().To<DecoratorFactory>().AsSingle();

            // The NBT file processor is transient, a new object per resolve, while the map
            // generator is single and shared.
            Container.Bind<INbtFileProcessor>().To<NbtFileProcessor>().AsTransient();
            Container.Bind<IMapGenerator>().To<MapGenerator>().AsSingle();

            // Tile entities
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Chest.ToString())
                .To<SingleplayerChestTileEntity>().AsTransient();
            // Tile entities are transient and keyed by TileEntityType name, so every resolve, such
            // as for each new chest or furnace block, creates a separate object with its own
            // contents.
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Furnace.ToString())
                .To<SingleplayerFurnaceTileEntity>().AsTransient();
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Brewing.ToString())
                .To<SingleplayerBrewingStandTileEntity>().AsTransient();
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Cauldron.ToString())
                .To<SingleplayerCauldronTileEntity>().AsTransient();
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Sign.ToString())
                .To<SingleplayerSignTileEntity>().AsTransient();
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Dropper.ToString())
                .To<SingleplayerDropperTileEntity>().AsTransient();
            Container.Bind<ISingleplayerTileEntity>().WithId(TileEntityType.Dispenser.ToString())
                .To<SingleplayerDispenserTileEntity>().AsTransient();

            // Dropped items, TNT, arrows, eggs, snowballs, fireballs, splash potions and fishing
            // hooks are transient: each spawned object has its own position and flight state.
            Container.Bind<ISingleplayerDroppableItem>().To<SingleplayerDroppableItem>().AsTransient();
            Container.Bind<ISingleplayerTNT>().To<SingleplayerTNT>().AsTransient();
            Container.Bind<ISingleplayerArrow>().To<SingleplayerArrow>().AsTransient();
            Container.Bind<ISingleplayerEgg>().To<SingleplayerEgg>().AsTransient();
            Container.Bind<ISingleplayerSnowball>().To<SingleplayerSnowball>().AsTransient();
            Container.Bind<ISingleplayerFireball>().To<SingleplayerFireball>().AsTransient();
            Container.Bind<ISingleplayerGhastFireball>().To<SingleplayerGhastFireball>().AsTransient();
            Container.Bind<ISingleplayerSplashPotion>().To<SingleplayerSplashPotion>().AsTransient();
            Container.Bind<IFishingHook>().To<FishingHook>().AsTransient();

            //file processing
            Container.Bind<IMapSeedHolder>().To<MapSeedHolder>().AsSingle();
            // The map seed holder, chunk processor, level and saved chunks are single, so they
            // make up one shared save state for the loaded world.
            Container.Bind<IChunkProcessor>().To<ChunkProcessor>().AsSingle();
            Container.Bind<ILevel>().To<Level>().AsSingle();
            Container.Bind<ISavedChunks>().To<SavedChunks>().AsSingle();

            // The same chunk content provider class is bound under the creative and the survival
            // name; AsCached keeps one instance per binding, so the two game types get separate
            // providers.
            Container.Bind<IChunkContentProvider>().To<SingleplayerChunkContentProvider>().AsCached()
                .WhenAnyParentNamed(GameType.SingleplayerCreative.ToString());
            Container.Bind<IChunkContentProvider>().To<SingleplayerChunkContentProvider>().AsCached()
                .WhenAnyParentNamed(GameType.SingleplayerSurvival.ToString());

            // The open generic binding makes Zenject close ProcessFactory<T> for each requested
            // IProcessFactory<T>, building a new factory on each resolve.
            Container.Bind(typeof(IProcessFactory<>)).To(typeof(ProcessFactory<>)).AsTransient();
            // For IApplyToBlock, a dedicated ApplyBlockFactory is bound to the closed contract
            // instead of the generic ProcessFactory.
            Container.Bind(typeof(IProcessFactory<IApplyToBlock>)).To(typeof(ApplyBlockFactory)).AsTransient();

            // LocalProcessActionService is bound for the survival, creative and tutorial names,
            // each with the exception for injection into IGPCModule. Every binding is cached on
            // its own, so each game type gets a separate instance.
            Container.Bind<IProcessActionService>().To<LocalProcessActionService>().AsCached()
               .WhenAnyParentNamedExceptWhenInjectedInto<IGPCModule>(GameType.SingleplayerSurvival.ToString());
            Container.Bind<IProcessActionService>().To<LocalProcessActionService>().AsCached()
               .WhenAnyParentNamedExceptWhenInjectedInto<IGPCModule>(GameType.SingleplayerCreative.ToString());
            // The tutorial's branch: TutorialServer and the tutorial goals take it as the local one.
            Container.Bind<IProcessActionService>().To<LocalProcessActionService>().AsCached()
               .WhenAnyParentNamedExceptWhenInjectedInto<IGPCModule>(GameType.Tutorial.ToString());
            // A fourth binding covers resolves made under an injection into
            // ISingleplayerController, so that chain receives a LocalProcessActionService through
            // this binding.
            Container.Bind<IProcessActionService>().To<LocalProcessActionService>().AsCached()
               .WhenAnyAncestorInjectInto<ISingleplayerController>();

            // The singleplayer controller is single; its IProcessActionService comes from the
            // ISingleplayerController binding just above.
            Container.Bind<ISingleplayerController>().To<SingleplayerController>().AsSingle();
        }
    }
}
