/*
 * Builds the protobuf messages the game sends for block entities, map entities, item stacks,
 * splash effects and player info. It turns engine-side positions, angles and tick counts into wire
 * fields. The Create methods return fresh messages, and the Specify extension methods then fill in
 * optional parts of a message that already exists, so a caller creates an event first and chains
 * the Specify calls it needs. Timers are written as absolute start and end ticks, derived from the
 * current tick and each entity's elapsed or remaining counters. The inventory helpers append to an
 * inventory that this file creates only when the event was made with initializeInventory true.
 */
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Random = UnityEngine.Random;

public static class EventServiceFactory
{
    public static pBlockEntity CreateBlockEntityUpdatedEvent(pBlockEntityType type, Vector3i position, Vector2i chunkPosition)
    {
        // The position goes through TDLBlockParser.PackPos into block_index, and the chunk is
        // stored separately as x and z.
        return new pBlockEntity
        {
            block_index = TDLBlockParser.PackPos(position),
            chunk_position = new pChunkPosition { x = chunkPosition.X, z = chunkPosition.Z },
            type = type
        };
    }

    public static MapEntityUpdatedEvent CreateMapEntityUpdatedEvent(long id, pMapEntityType type, pMapPosition position, bool initializeInventory = false,
        long serverTime = 0)
    {
        var value = new pMapEntityUpdatedEvent
        {
            entity = new pMapEntity
            {
                entity_id = id,
                type = type,
                position = position
            },
            time = serverTime
        };

        // Without this the entity has no inventory object, and the Specify inventory helpers that
        // append slots need one.
        if (initializeInventory)
        {
            value.entity.inventory = new pInventory();
        }

        return new MapEntityUpdatedEvent(value);
    }

    public static MapEntityUpdatedEvent CreateMapEntityUpdatedEvent(long id, pMapEntityType type, Vector2i chunkPosition,
        Vector3 localPosition, float yaw = 0f, float pitch = 0f, bool initializeInventory = false, long serverTime = 0)
    {
        // Angles are reduced modulo 360 and scaled into a byte. For example, a yaw of 90 gives
        // 0.71147174 * 90 = 64.03, which rounds to 64, and a yaw of 450 first becomes 90 and gives
        // the same 64.
        const float ANGLE_TO_BYTE = 0.71147174f;
        return CreateMapEntityUpdatedEvent(id, type,
            new pMapPosition
            {
                chunk_position = new pChunkPosition {x = chunkPosition.X, z = chunkPosition.Z},
                pitch = (byte) MathU.RoundToInt(ANGLE_TO_BYTE * (pitch % 360f)),
                yaw = (byte) MathU.RoundToInt(ANGLE_TO_BYTE * (yaw % 360f)),
                x = localPosition.x,
                y = localPosition.y,
                z = localPosition.z
            }, initializeInventory, serverTime);
    }

    public static pItemStack CreatePItemStack(ItemStack itemStack)
    {
        // A stack flagged NeedToRemove is sent as an empty stack, with id, metadata and size all 0
        // and no color.
        return itemStack.NeedToRemove
            ? CreatePItemStack()
            : CreatePItemStack(itemStack.Item.Id, itemStack.ItemDamage, itemStack.StackSize, itemStack.RGB);
    }

    public static pItemStack CreatePItemStack(int id = 0, int metadata = 0, int size = 0, int? rgb = null)
    {
        var item = new pItem
        {
            type = id,
            metadata = metadata
        };
        // The color is written only when one is given, so item.rgb stays unset otherwise.
        if (rgb.HasValue)
        {
            item.rgb = rgb.Value;
        }

        return new pItemStack
        {
            item = item,
            size = size
        };
    }

    public static pPlayer CreatePlayerInfo()
    {
        return new pPlayer();
    }

    public static pSplashEvent CreateSplashEvent(int metadata, Vector2i chunkPosition, Vector3 localPosition)
    {
        var position = new pMapPosition
        {
            chunk_position = new pChunkPosition {x = chunkPosition.X, z = chunkPosition.Z},
            x = localPosition.x,
            y = localPosition.y,
            z = localPosition.z
        };
        return new pSplashEvent
        {
            position = position,
            potion_metadata = metadata
        };
    }

    public static void SpecifyAnimation(this MapEntityUpdatedEvent @event, pMobAnimation mobAnimation)
    {
        @event.ProtoEvent.entity.mob_animation = mobAnimation;
    }

    public static void SpecifyBrewingProcess(this pBlockEntity blockEntity, ISingleplayerBrewingStandTileEntity entity, long ticks)
    {
        // The timer is active only while BrewingProgress is positive, and an inactive timer gets a
        // start and end of 0.
        var brewingTimer = new pTimer
        {
            is_active = entity.BrewingProgress > 0
        };
        if (brewingTimer.is_active)
        {
            // Progress counts elapsed ticks, so the start is backdated. With ticks 1000 and
            // progress 50, the timer runs from 950 to 1150, a fixed span of 200.
            brewingTimer.start_time = ticks - entity.BrewingProgress;
            brewingTimer.end_time = brewingTimer.start_time + 200;
        }
        else
        {
            brewingTimer.start_time = 0;
            brewingTimer.end_time = 0;
        }
        blockEntity.brewing_stand = new pBrewingStand
        {
            fuel_level = entity.BrewingFuelLevel,
            brewing_timer = brewingTimer
        };
    }

    public static void SpecifyBurning(this MapEntityUpdatedEvent @event, bool isBurning)
    {
        @event.ProtoEvent.entity.is_burning = isBurning;
    }

    public static void SpecifyCreeperCharge(this MapEntityUpdatedEvent @event, bool isCharged)
    {
        @event.ProtoEvent.entity.is_charged = isCharged;
    }

    public static void SpecifyEmptyMobInventory(this MapEntityUpdatedEvent @event)
    {
        // Appends five empty stacks. entity.inventory must already exist, which this file ensures
        // only when the event was created with initializeInventory true.
        @event.ProtoEvent.entity.inventory.item_stacks.AddRange(new[]
        {
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()}
        });
    }

    public static void SpecifyFurnaceProcess(this pBlockEntity blockEntity, ISingleplayerFurnaceTileEntity entity, long ticks)
    {
        // The fuel timer spans CurrentItemBurnTime and ends when the remaining FurnaceBurnTime
        // runs out. With ticks 1000, CurrentItemBurnTime 1600 and FurnaceBurnTime 400, it runs
        // from -200 to 1400. Start and end are filled in even when the timer is inactive.
        var fuelTimer = new pTimer
        {
            is_active = entity.FurnaceBurnTime > 0,
            start_time = ticks - entity.CurrentItemBurnTime + entity.FurnaceBurnTime,
            end_time = ticks + entity.FurnaceBurnTime,
        };
        
        // Cook time counts elapsed ticks, so the item timer started FurnaceCookTime ticks ago and
        // ends 200 ticks after that start.
        var itemTimer = new pTimer
        {
            is_active = entity.FurnaceCookTime > 0,
            start_time = ticks - entity.FurnaceCookTime,
            end_time = ticks - entity.FurnaceCookTime + 200,
        };
        
        blockEntity.furnace = new pFurnace
        {
            fuel_burning_timer = fuelTimer,
            item_burning_timer = itemTimer
        };
    }

    public static void SpecifyHunger(this MapEntityUpdatedEvent @event, bool isHungry)
    {
        @event.ProtoEvent.entity.is_hungry = isHungry;
    }

    public static void SpecifyInventory(this pBlockEntity blockEntity, ISingleplayerTileEntityInventory entity)
    {
        var inventory = new pInventory();
        // Adds one stack per slot in slot order, and empty slots become empty stacks through
        // CreatePItemStack.
        for (int i = 0; i < entity.Inventory.Length; i++)
        {
            inventory.item_stacks.Add(CreatePItemStack(entity.Inventory[i]));
        }
        blockEntity.inventory = inventory;
    }

    public static void SpecifyIsInLove(this MapEntityUpdatedEvent @event, bool isInLove)
    {
        @event.ProtoEvent.entity.is_in_love = isInLove;
    }

    public static void SpecifyItemStack(this MapEntityUpdatedEvent @event, ItemStack itemStack)
    {
        @event.ProtoEvent.entity.item_entity = new pItemEntity
        {
            item_stack = CreatePItemStack(itemStack)
        };
    }

    public static void SpecifyLightning(this MapEntityUpdatedEvent @event)
    {
        // Random.Range with integer bounds excludes the upper bound, so strikes_count is 1 to 4.
        @event.ProtoEvent.entity.lightning = new pLightning
        {
            strikes_count = Random.Range(1, 5),
            ttl = 5
        };
    }

    public static void SpecifyMaturity(this MapEntityUpdatedEvent @event, ILivingEntity entity, long ticks)
    {
        // The IMob and IAgeableEntity checks are independent, so an entity implementing both gets
        // maturity as well as the birth and maturity ticks.
        var mob = entity as IMob;
        if (mob != null)
        {
            @event.ProtoEvent.entity.maturity = mob.Maturity;
        }

        var ageable = entity as IAgeableEntity;
        if (ageable != null)
        {
            // mature_at minus born_at is always 24000. With ticks 100000 and GrowingAge 6000,
            // born_at is 82000 and mature_at is 106000.
            @event.ProtoEvent.entity.born_at = ticks - (24000 - ageable.Age.GrowingAge);
            @event.ProtoEvent.entity.mature_at = ticks + ageable.Age.GrowingAge;
        }
    }

    public static void SpecifyProjectileEntity(this MapEntityUpdatedEvent @event, ISingleplayerProjectileEntity entity)
    {
        // The world position becomes a chunk-local position, which is paired below with
        // entity.ChunkPosition.
        var localPosition = Chunk.ToLocalPosition(entity.Position);
        // Uses the same angle-to-byte scaling as the position overload of
        // CreateMapEntityUpdatedEvent, with Rotation.x as pitch and Rotation.y as yaw.
        var coef = 0.71147174f;

        byte pitch = (byte) MathU.RoundToInt(coef * (entity.Rotation.x % 360f));
        byte yaw = (byte) MathU.RoundToInt(coef * (entity.Rotation.y % 360f));

        var acceleration = entity.MovingProjectileEntityComponent.Acceleration;

        var velocity = new pVector
        {
            x = entity.MovingProjectileEntityComponent.CurrentVelocity.x,
            y = entity.MovingProjectileEntityComponent.CurrentVelocity.y,
            z = entity.MovingProjectileEntityComponent.CurrentVelocity.z
        };

        var mapPosition = new pMapPosition
        {
            chunk_position = new pChunkPosition
            {
                x = entity.ChunkPosition.X,
                z = entity.ChunkPosition.Z
            },
            x = localPosition.x,
            y = localPosition.y,
            z = localPosition.z,
            pitch = pitch,
            yaw = yaw
        };

        // Velocity, acceleration and the stuck, fast and tick-count state are copied from
        // MovingProjectileEntityComponent as they are at the moment of the call.
        var projectileEntity = new pProjectileEntity
        {
            initial_position = mapPosition,
            initial_velocity = velocity,
            shooter_id = entity.SourceEntityId,
            is_stuck = entity.MovingProjectileEntityComponent.IsStuck,
            is_fast = entity.MovingProjectileEntityComponent.IsFast,
            ticks_since_shot = entity.MovingProjectileEntityComponent.TicksSinceShot,
            acceleration = new pVector
            {
                x = acceleration.x,
                y = acceleration.y,
                z = acceleration.z
            }
        };
        @event.ProtoEvent.entity.projectile_entity = projectileEntity;
    }

    public static void SpecifySheared(this MapEntityUpdatedEvent @event, bool isSheared)
    {
        @event.ProtoEvent.entity.is_sheared = isSheared;
    }

    public static void SpecifySkeletonInventory(this MapEntityUpdatedEvent @event)
    {
        // Uses the same five-slot layout as SpecifyEmptyMobInventory, except that the first slot
        // holds one item of type 261 with metadata 0. The inventory must already exist.
        @event.ProtoEvent.entity.inventory.item_stacks.AddRange(new[]
        {
            new pItemStack {size = 1, item = new pItem {metadata = 0, type = 261}},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()}
        });
    }

    public static void SpecifySkin(this MapEntityUpdatedEvent @event, int skinId)
    {
        @event.ProtoEvent.entity.color = skinId;
    }

    public static void SpecifySourceEntityId(this MapEntityUpdatedEvent @event, long sourceEntityId)
    {
        // Unlike the other Specify setters, this writes to the event itself and not to its entity.
        @event.ProtoEvent.source_entity_id = sourceEntityId;
    }

    public static void SpecifyStatusEffect(this pPlayer info, pStatusEffectType type, int level, int ticksLeft)
    {
        // The effect container is created on first use and reused afterwards, so repeated calls
        // accumulate effects in call order.
        if (info.status_effects == null)
        {
            info.status_effects = new pStatusEffects();
        }
        info.status_effects.status_effects.Add(new pStatusEffect
        {
            type = type,
            level = level,
            ticks_left = ticksLeft
        });
    }

    public static void SpecifyStatusEffect(this pPlayer info)
    {
        // Only makes sure an empty effect container exists; it adds nothing.
        if (info.status_effects == null)
        {
            info.status_effects = new pStatusEffects();
        }
    }

    public static void SpecifyStatusEffect(this pPlayer info, pStatusEffect effect)
    {
        if (info.status_effects == null)
        {
            info.status_effects = new pStatusEffects();
        }
        info.status_effects.status_effects.Add(effect);
    }

    public static void SpecifyTameOwner(this MapEntityUpdatedEvent @event, ITameableEntity tameableEntity)
    {
        // With no owner, owner_id is left as it was.
        if (tameableEntity.Tame.MobOwner != null)
        {
            @event.ProtoEvent.entity.owner_id = tameableEntity.Tame.MobOwner.Id;
        }
    }

    public static void SpecifyZombiePigmanInventory(this MapEntityUpdatedEvent @event)
    {
        // Works like SpecifySkeletonInventory, but the first slot holds one item of type 283.
        @event.ProtoEvent.entity.inventory.item_stacks.AddRange(new[]
        {
            new pItemStack {item = new pItem {metadata = 0, type = 283}, size = 1},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()},
            new pItemStack {item = new pItem()}
        });
    }
}
