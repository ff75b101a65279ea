/*
 * Bundles configuration values into one protobuf-net message: timing intervals, length limits,
 * distances, in-app purchase data, valid block and item type ids, crafting and furnace recipes and
 * room templates. Required fields are plain backing fields, and the serializer writes them every
 * time, even at zero. Optional scalars sit in nullable backing fields so that an unset value
 * differs from an explicit zero. Each optional scalar has a Specified property plus
 * ShouldSerialize and Reset methods, all working on that one field. Repeated fields are get-only
 * lists created with the object, which deserialization fills by appending.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;
using System.Collections.Generic;
namespace protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pProtocolSettings")]
    public class pProtocolSettings : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required scalars keep their type defaults until assigned or read, and because they are
        /// required they are encoded even when still zero or false.
        /// </summary>
        private int _ping_interval_sec;
        private bool _is_update_needed;
        private int _max_chat_message_length;
        private int _min_nickname_length;
        private int _max_nickname_length;
        private int _move_actions_interval_ms;
        private int _max_subscribed_chunks;
        private int _idle_timeout_sec;
        private int _keep_alive_timeout_sec;
        /// <summary>
        /// Null marks the optional url as unset; the getter hides this by returning an empty
        /// string.
        /// </summary>
        private string _market_url;
        /// <summary>
        /// Required and with no null fallback, so a new instance returns null here until a value is
        /// assigned or read.
        /// </summary>
        private string _facebook_app_id;
        /// <summary>
        /// Nullable so an absent optional float is told apart from an explicit 0f; every getter
        /// turns null into 0f.
        /// </summary>
        private float? _max_put_block_distance;
        private float? _max_hit_distance;
        private float? _safe_height_to_fall;
        private float? _pick_up_radius;
        /// <summary>
        /// Required 64-bit value, encoded with ZigZag like the 32-bit ints.
        /// </summary>
        private long _inapp_retry_interval;
        private bool? _inapp_removes_ads;
        private int? _max_chunk_rent_days;
        private int? _max_chunks_per_rent_action;
        /// <summary>
        /// Readonly, so the list reference never changes. Deserializing into an instance that
        /// already holds entries appends to them rather than replacing them.
        /// </summary>
        private readonly List<global::protocol.pInapp> _inapps = new List<global::protocol.pInapp>();

        private bool? _show_spawn_zone_border;
        private int _entity_moves_interval_ms;
        private float? _gravity_acceleration;

        /// <summary>
        /// Repeated ints are not marked packed, so each element goes out as its own tagged ZigZag
        /// varint.
        /// </summary>
        private readonly List<int> _valid_block_types = new List<int>();
        private int? _minTicksBetweenHits;
        private int? _dailyBonusShopId;
        private readonly List<int> _valid_item_types = new List<int>();

        private readonly List<global::protocol.pCraftingRecipe> _craft_recipes = new List<global::protocol.pCraftingRecipe>();
        private readonly List<global::protocol.pFurnaceRecipe> _furnace_recipes = new List<global::protocol.pFurnaceRecipe>();
        private readonly List<global::protocol.pMapTemplate> _owned_room_templates = new List<global::protocol.pMapTemplate>();
        /// <summary>
        /// ZigZag keeps small magnitudes short: 30 is written as 60, one byte, and -1 as 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ping_interval_sec", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ping_interval_sec
        {
            get { return _ping_interval_sec; }
            set { _ping_interval_sec = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_update_needed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_update_needed
        {
            get { return _is_update_needed; }
            set { _is_update_needed = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"max_chat_message_length", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_chat_message_length
        {
            get { return _max_chat_message_length; }
            set { _max_chat_message_length = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"min_nickname_length", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int min_nickname_length
        {
            get { return _min_nickname_length; }
            set { _min_nickname_length = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"max_nickname_length", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_nickname_length
        {
            get { return _max_nickname_length; }
            set { _max_nickname_length = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"move_actions_interval_ms", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int move_actions_interval_ms
        {
            get { return _move_actions_interval_ms; }
            set { _move_actions_interval_ms = value; }
        }
        /// <summary>
        /// The tag number, not the property's position, identifies a field on the wire; changing it
        /// breaks reading data already encoded with the old number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"max_subscribed_chunks", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_subscribed_chunks
        {
            get { return _max_subscribed_chunks; }
            set { _max_subscribed_chunks = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"idle_timeout_sec", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int idle_timeout_sec
        {
            get { return _idle_timeout_sec; }
            set { _idle_timeout_sec = value; }
        }
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"keep_alive_timeout_sec", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int keep_alive_timeout_sec
        {
            get { return _keep_alive_timeout_sec; }
            set { _keep_alive_timeout_sec = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"market_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string market_url
        {
            // Callers cannot tell unset from an empty string through this getter;
            // market_urlSpecified reports whether a value is stored.
            get { return _market_url ?? ""; }
            set { _market_url = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool market_urlSpecified
        {
            get { return _market_url != null; }
            // Setting true on an unset url stores the empty string the getter returns; setting
            // false on a set url discards it; any other call changes nothing.
            set { if (value == (_market_url == null)) _market_url = value ? this.market_url : (string)null; }
        }
        /// <summary>
        /// When this returns false, tag 12 is skipped on serialization.
        /// </summary>
        private bool ShouldSerializemarket_url() { return market_urlSpecified; }
        /// <summary>
        /// Clears the url back to null by way of the Specified setter.
        /// </summary>
        private void Resetmarket_url() { market_urlSpecified = false; }

        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"facebook_app_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string facebook_app_id
        {
            get { return _facebook_app_id; }
            set { _facebook_app_id = value; }
        }
        /// <summary>
        /// FixedSize writes the float as a 4-byte little-endian value rather than a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"max_put_block_distance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float max_put_block_distance
        {
            get { return _max_put_block_distance ?? default(float); }
            set { _max_put_block_distance = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_put_block_distanceSpecified
        {
            get { return _max_put_block_distance != null; }
            // Same pattern as the url: true on an unset distance stores 0f explicitly, and false
            // on a set distance drops it to null.
            set { if (value == (_max_put_block_distance == null)) _max_put_block_distance = value ? this.max_put_block_distance : (float?)null; }
        }
        /// <summary>
        /// Tag 14 is written only while a value is stored, including an explicit 0f.
        /// </summary>
        private bool ShouldSerializemax_put_block_distance() { return max_put_block_distanceSpecified; }
        private void Resetmax_put_block_distance() { max_put_block_distanceSpecified = false; }

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"max_hit_distance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float max_hit_distance
        {
            // Unset reads as 0f, the same as an explicit zero, so check max_hit_distanceSpecified
            // to tell them apart.
            get { return _max_hit_distance ?? default(float); }
            set { _max_hit_distance = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_hit_distanceSpecified
        {
            get { return _max_hit_distance != null; }
            set { if (value == (_max_hit_distance == null)) _max_hit_distance = value ? this.max_hit_distance : (float?)null; }
        }
        private bool ShouldSerializemax_hit_distance() { return max_hit_distanceSpecified; }
        private void Resetmax_hit_distance() { max_hit_distanceSpecified = false; }

        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"safe_height_to_fall", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float safe_height_to_fall
        {
            // Returns 0f when tag 16 was absent from the decoded data.
            get { return _safe_height_to_fall ?? default(float); }
            set { _safe_height_to_fall = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool safe_height_to_fallSpecified
        {
            get { return _safe_height_to_fall != null; }
            set { if (value == (_safe_height_to_fall == null)) _safe_height_to_fall = value ? this.safe_height_to_fall : (float?)null; }
        }
        private bool ShouldSerializesafe_height_to_fall() { return safe_height_to_fallSpecified; }
        private void Resetsafe_height_to_fall() { safe_height_to_fallSpecified = false; }

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"pick_up_radius", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float pick_up_radius
        {
            // Returns 0f when unset; pick_up_radiusSpecified reports presence.
            get { return _pick_up_radius ?? default(float); }
            set { _pick_up_radius = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pick_up_radiusSpecified
        {
            get { return _pick_up_radius != null; }
            set { if (value == (_pick_up_radius == null)) _pick_up_radius = value ? this.pick_up_radius : (float?)null; }
        }
        private bool ShouldSerializepick_up_radius() { return pick_up_radiusSpecified; }
        private void Resetpick_up_radius() { pick_up_radiusSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"inapp_retry_interval", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long inapp_retry_interval
        {
            // Getter and setter pass the raw long through; any unit is left to callers.
            get { return _inapp_retry_interval; }
            set { _inapp_retry_interval = value; }
        }
        /// <summary>
        /// No setter: the serializer adds each decoded element to the list this getter returns.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, Name=@"inapps", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::protocol.pInapp> inapps
        {
            get { return _inapps; }
        }
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"inapp_removes_ads", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool inapp_removes_ads
        {
            // Reads false both when explicitly false and when never set.
            get { return _inapp_removes_ads ?? default(bool); }
            set { _inapp_removes_ads = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool inapp_removes_adsSpecified
        {
            get { return _inapp_removes_ads != null; }
            // True on an unset flag stores false explicitly so it is written; false on a set flag
            // removes it.
            set { if (value == (_inapp_removes_ads == null)) _inapp_removes_ads = value ? this.inapp_removes_ads : (bool?)null; }
        }
        private bool ShouldSerializeinapp_removes_ads() { return inapp_removes_adsSpecified; }
        private void Resetinapp_removes_ads() { inapp_removes_adsSpecified = false; }

        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"max_chunk_rent_days", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_chunk_rent_days
        {
            // Unset reads as 0, so zero cannot be told from absent without
            // max_chunk_rent_daysSpecified.
            get { return _max_chunk_rent_days ?? default(int); }
            set { _max_chunk_rent_days = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_chunk_rent_daysSpecified
        {
            get { return _max_chunk_rent_days != null; }
            // Toggles presence only; turning Specified on keeps 0 as the stored value.
            set { if (value == (_max_chunk_rent_days == null)) _max_chunk_rent_days = value ? this.max_chunk_rent_days : (int?)null; }
        }
        private bool ShouldSerializemax_chunk_rent_days() { return max_chunk_rent_daysSpecified; }
        private void Resetmax_chunk_rent_days() { max_chunk_rent_daysSpecified = false; }
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"max_chunks_per_rent_action", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_chunks_per_rent_action
        {
            // Unset reads as 0; presence is reported by max_chunks_per_rent_actionSpecified.
            get { return _max_chunks_per_rent_action ?? default(int); }
            set { _max_chunks_per_rent_action = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_chunks_per_rent_actionSpecified
        {
            get { return _max_chunks_per_rent_action != null; }
            set { if (value == (_max_chunks_per_rent_action == null)) _max_chunks_per_rent_action = value ? this.max_chunks_per_rent_action : (int?)null; }
        }
        /// <summary>
        /// Tag 24 is written only while the backing field holds a value.
        /// </summary>
        private bool ShouldSerializemax_chunks_per_rent_action() { return max_chunks_per_rent_actionSpecified; }
        private void Resetmax_chunks_per_rent_action() { max_chunks_per_rent_actionSpecified = false; }
        /// <summary>
        /// Get-only list of type ids, each encoded with ZigZag; entries are appended in wire order
        /// and duplicates are kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(25, Name=@"valid_block_types", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public List<int> valid_block_types
        {
            get { return _valid_block_types; }
        }
        
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"show_spawn_zone_border", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool show_spawn_zone_border
        {
            // Reads false when the flag was never set.
            get { return _show_spawn_zone_border ?? default(bool); }
            set { _show_spawn_zone_border = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool show_spawn_zone_borderSpecified
        {
            get { return _show_spawn_zone_border != null; }
            // Only a change of presence has an effect; the stored value is false after turning it
            // on.
            set { if (value == (_show_spawn_zone_border == null)) _show_spawn_zone_border = value ? this.show_spawn_zone_border : (bool?)null; }
        }
        private bool ShouldSerializeshow_spawn_zone_border() { return show_spawn_zone_borderSpecified; }
        private void Resetshow_spawn_zone_border() { show_spawn_zone_borderSpecified = false; }
        /// <summary>
        /// Decoded ids are appended to the existing list, so duplicates or prior contents are kept
        /// as they are.
        /// </summary>
        [global::ProtoBuf.ProtoMember(28, Name=@"valid_item_types", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public List<int> valid_item_types
        {
            get { return _valid_item_types; }
        }

        /// <summary>
        /// Each element is a nested message encoded as its own length-delimited tag 29 entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(29, Name=@"craft_recipes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::protocol.pCraftingRecipe> craft_recipes
        {
            get { return _craft_recipes; }
        }
    
        /// <summary>
        /// Elements are furnace recipe messages, each with its own required input and output items.
        /// </summary>
        [global::ProtoBuf.ProtoMember(30, Name=@"furnace_recipes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::protocol.pFurnaceRecipe> furnace_recipes
        {
            get { return _furnace_recipes; }
        }
        /// <summary>
        /// Required, so it is written every time, even when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"entity_moves_interval_ms", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int entity_moves_interval_ms
        {
            get { return _entity_moves_interval_ms; }
            set { _entity_moves_interval_ms = value; }
        }
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"gravity_acceleration", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float gravity_acceleration
        {
            // Returns 0f when unset; a caller needing a real value should check
            // gravity_accelerationSpecified first.
            get { return _gravity_acceleration ?? default(float); }
            set { _gravity_acceleration = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gravity_accelerationSpecified
        {
            get { return _gravity_acceleration != null; }
            // Turning Specified on for an unset value stores 0f so tag 33 gets written with zero.
            set { if (value == (_gravity_acceleration == null)) _gravity_acceleration = value ? this.gravity_acceleration : (float?)null; }
        }
        private bool ShouldSerializegravity_acceleration() { return gravity_accelerationSpecified; }
        private void Resetgravity_acceleration() { gravity_accelerationSpecified = false; }

        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"minTicksBetweenHits", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int minTicksBetweenHits
        {
            // Unset reads as 0; minTicksBetweenHitsSpecified distinguishes that from an explicit
            // 0.
            get { return _minTicksBetweenHits ?? default(int); }
            set { _minTicksBetweenHits = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool minTicksBetweenHitsSpecified
        {
            get { return _minTicksBetweenHits != null; }
            // Clearing Specified drops the stored count; setting it keeps any existing value.
            set { if (value == (_minTicksBetweenHits == null)) _minTicksBetweenHits = value ? this.minTicksBetweenHits : (int?)null; }
        }
        private bool ShouldSerializeminTicksBetweenHits() { return minTicksBetweenHitsSpecified; }
        private void ResetminTicksBetweenHits() { minTicksBetweenHitsSpecified = false; }

        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"dailyBonusShopId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int dailyBonusShopId
        {
            // Returns 0 when tag 37 was absent, which can collide with a real id of 0; check
            // dailyBonusShopIdSpecified.
            get { return _dailyBonusShopId ?? default(int); }
            set { _dailyBonusShopId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dailyBonusShopIdSpecified
        {
            get { return _dailyBonusShopId != null; }
            set
            {
                // The comparison runs the assignment only when presence must flip, so a stored id
                // survives setting Specified to true again.
                if (value == (_dailyBonusShopId == null)) _dailyBonusShopId = value ? this.dailyBonusShopId : (int?)null;
            }
        }

        private bool ShouldSerializedailyBonusShopId()
        {
            // Tag 37 is written only when an id is stored.
            return dailyBonusShopIdSpecified;
        }

        private void ResetdailyBonusShopId()
        {
            // Goes through the Specified setter, which nulls the backing field.
            dailyBonusShopIdSpecified = false;
        }

        /// <summary>
        /// Holds template messages appended during decoding; the list itself is never replaced.
        /// </summary>
        [global::ProtoBuf.ProtoMember(39, Name=@"owned_room_templates", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::protocol.pMapTemplate> owned_room_templates
        {
            get { return _owned_room_templates; }
        }


        /// <summary>
        /// Starts null and is created only when asked for with createIfMissing true, such as when
        /// unknown fields must be stored.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reached only through IExtensible; the shared
        /// helper creates the extension on demand or returns the current one.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
