/*
 * Turns an entity-type value into a singleplayer entity object by asking the dependency-injection
 * container for the interface bound to that type. There are two overloads. One is keyed by the
 * protocol's pMapEntityType and the other by the game's own EntityType enum. Each one is only a
 * switch that picks an interface and calls Container.Resolve. They differ on unknown input: the
 * protocol overload returns null, while the EntityType overload throws. Whether the instance that
 * comes back is fresh or shared depends on how each interface is bound in the container.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Mobs;
using protocol;
using Zenjector.Interface;
using Factory = Zenjector.Factory;
using IFactory = Zenjector.Interface.IFactory;

namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// Every entity this class produces comes from the inherited Container. Supporting a new entity
    /// kind therefore needs both a container binding for its interface and a case in the matching
    /// switch below.
    /// </summary>
    public class SingleplayerEntityFactory : Zenjector.Factory, ISingleplayerEntityFactory
    {
        /// <summary>
        /// The container is handed straight to the base class, which exposes it as Container for
        /// the Resolve calls below.
        /// </summary>
        public SingleplayerEntityFactory(Zenject.DiContainer container) : base(container)
        {
        }

        /// <summary>
        /// Holds no releasable objects of its own and returns null rather than an empty list, so a
        /// caller iterating the result has to check for null first.
        /// </summary>
        public IList<IReleasable> Release()
        {
            return null;
        }
        
        /// <summary>
        /// Maps a protocol entity type to an entity. Any value not listed in the switch falls out
        /// of it and yields null instead of an exception, so callers need to null-check the result.
        /// </summary>
        public ISingleplayerEntity CreateEntity(pMapEntityType type)
        {
            switch (type)
            {
                // Many protocol values resolve the same interface as their EntityType counterpart;
                // for example, OCELOT and EntityType.Ocelot both resolve IOcelot. Both paths
                // therefore produce the same kind of object for the same creature.
                case pMapEntityType.OCELOT:
                    return Container.Resolve<IOcelot>();
                case pMapEntityType.ITEM_ENTITY:
                    return Container.Resolve<ISingleplayerDroppableItem>();
                case pMapEntityType.PIG:
                    return Container.Resolve<IPig>();
                case pMapEntityType.SHEEP:
                    return Container.Resolve<ISheep>();
                case pMapEntityType.COW:
                    return Container.Resolve<ICow>();
                case pMapEntityType.ZOMBIE:
                    return Container.Resolve<IZombie>();
                case pMapEntityType.SPIDER:
                    return Container.Resolve<ISpider>();
                case pMapEntityType.SILVERFISH:
                    return Container.Resolve<ISilverfish>();
                case pMapEntityType.IRON_GOLEM:
                    return Container.Resolve<IIronGolem>();
                case pMapEntityType.WOLF:
                    return Container.Resolve<IWolf>();
                case pMapEntityType.CREEPER:
                    return Container.Resolve<ICreeper>();
                case pMapEntityType.PRIMED_TNT:
                    return Container.Resolve<ISingleplayerTNT>();
                case pMapEntityType.WITCH:
                    return Container.Resolve<IWitch>();
                case pMapEntityType.FALLING_BLOCK:
                    return Container.Resolve<ISingleplayerFallingBlock>();
                case pMapEntityType.GHAST:
                    return Container.Resolve<IGhast>();
                case pMapEntityType.GHAST_FIREBALL:
                    return Container.Resolve<ISingleplayerGhastFireball>();
                case pMapEntityType.CAMEL:
                    return Container.Resolve<ICamel>();
                case pMapEntityType.GOAT:
                    return Container.Resolve<IGoat>();
                case pMapEntityType.OSTRICH:
                    return Container.Resolve<IOstrich>();
                case pMapEntityType.SCORPION:
                    return Container.Resolve<IScorpion>();
                case pMapEntityType.BLAZE:
                    return Container.Resolve<IBlaze>();
            }

            // Reached for every pMapEntityType without a case above. The same kind of miss in the
            // EntityType overload throws ArgumentOutOfRangeException instead.
            return null;
        }

        /// <summary>
        /// Maps the game's EntityType to an entity. This overload also covers young variants such
        /// as Piglet, Lamb, Calf and ZombieBaby, and projectiles such as Arrow, Egg, Snowball and
        /// FishingHook, each with its own interface. It throws on any value it does not list.
        /// </summary>
        public ISingleplayerEntity CreateEntity(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Cow:
                    return Container.Resolve<ICow>();
                case EntityType.Pig:
                    return Container.Resolve<IPig>();
                case EntityType.Sheep:
                    return Container.Resolve<ISheep>();
                case EntityType.Spider:
                    return Container.Resolve<ISpider>();
                case EntityType.Zombie:
                    return Container.Resolve<IZombie>();
                case EntityType.ZombieBaby:
                    return Container.Resolve<IZombieBaby>();
                case EntityType.Item:
                    return Container.Resolve<ISingleplayerDroppableItem>();
                case EntityType.Piglet:
                    return Container.Resolve<IPiglet>();
                case EntityType.Lamb:
                    return Container.Resolve<ILamb>();
                case EntityType.Calf:
                    return Container.Resolve<ICalf>();
                case EntityType.Rabbit:
                    return Container.Resolve<IRabbit>();
                case EntityType.RabbitChild:
                    return Container.Resolve<IRabbitChild>();
                case EntityType.Creeper:
                    return Container.Resolve<ICreeper>();
                case EntityType.Slime:
                    return Container.Resolve<ISlime>();
                case EntityType.TNT:
                    return Container.Resolve<ISingleplayerTNT>();
                case EntityType.Chick:
                    return Container.Resolve<IChick>();
                case EntityType.Chicken:
                    return Container.Resolve<IChicken>();
                case EntityType.Skeleton:
                    return Container.Resolve<ISkeleton>();
                case EntityType.Arrow:
                    return Container.Resolve<ISingleplayerArrow>();
                case EntityType.Egg:
                    return Container.Resolve<ISingleplayerEgg>();
                case EntityType.SplashPotion:
                    return Container.Resolve<ISingleplayerSplashPotion>();
                case EntityType.Witch:
                    return Container.Resolve<IWitch>();
                case EntityType.FallingBlock:
                    return Container.Resolve<ISingleplayerFallingBlock>();
                case EntityType.Lightning:
                    return Container.Resolve<ISingleplayerLightning>();
                case EntityType.Snowball:
                    return Container.Resolve<ISingleplayerSnowball>();
                case EntityType.Fireball:
                    return Container.Resolve<ISingleplayerFireball>();
                case EntityType.Blaze:
                    return Container.Resolve<IBlaze>();
                case EntityType.ZombiePigman:
                    return Container.Resolve<IZombiePigman>();
                case EntityType.ZombiePigmanBaby:
                    return Container.Resolve<IZombiePigmanBaby>();
                case EntityType.Enderman:
                    return Container.Resolve<IEnderman>();
                case EntityType.FishingHook:
                    return Container.Resolve<IFishingHook>();
                case EntityType.Ocelot:
                    return Container.Resolve<IOcelot>();
                case EntityType.Silverfish:
                    return Container.Resolve<ISilverfish>();
                case EntityType.Wolf:
                    return Container.Resolve<IWolf>();
                case EntityType.Ghast:
                    return Container.Resolve<IGhast>();
                case EntityType.GhastFireball:
                    return Container.Resolve<ISingleplayerGhastFireball>();
                case EntityType.OcelotKitten:
                    return Container.Resolve<IOcelotKitten>();
                // Wolfling has no interface of its own here: it resolves the same IWolf binding as
                // EntityType.Wolf, so both values receive whatever IWolf is bound to.
                case EntityType.Wolfling:
                    return Container.Resolve<IWolf>();
                case EntityType.IronGolem:
                    return Container.Resolve<IIronGolem>();
                case EntityType.MagmaCube:
                    return Container.Resolve<IMagmaCube>();
                case EntityType.Goat:
                    return Container.Resolve<IGoat>();
                case EntityType.Goatling:
                    return Container.Resolve<IGoatling>();
                case EntityType.Camel:
                    return Container.Resolve<ICamel>();
                case EntityType.CamelBaby:
                    return Container.Resolve<ICamelBaby>();
                case EntityType.Ostrich:
                    return Container.Resolve<IOstrich>();
                case EntityType.OstrichBaby:
                    return Container.Resolve<IOstrichBaby>();
                case EntityType.Scorpion:
                    return Container.Resolve<IScorpion>();
                // Any EntityType without a case above lands here, and the string passed to the
                // exception carries the offending value.
                default:
                    throw new ArgumentOutOfRangeException("Type is not available: " + entityType);
            }
        }
    }
}
