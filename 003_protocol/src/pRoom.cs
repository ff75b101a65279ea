/*
 * Defines the protobuf-net message pRoom, whose optional scalar fields (tags 1 to 13 and 15 to 21)
 * each keep their value in a nullable backing field where null means "absent on the wire". Each
 * one is exposed as three cooperating members. The value property reads the field with a fallback
 * and marks the field present when written. The XSpecified property reports or toggles presence.
 * The private ShouldSerializeX and ResetX members forward to that flag, so presence alone decides
 * what gets written. Tag 14 is a repeated list without a presence flag, and unknown tags are kept
 * in an extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pRoom")]
 	public class pRoom : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each of these nullable fields is the single source of truth for one member. Null means
		/// the field was never set or was cleared, while any value, including 0, false or an enum's
		/// zero, counts as present and will be serialized.
		/// </summary>
		private long? _id;
		private string _name;
		private pMapPrivilege? _join_privilege;
		private pMapPrivilege? _edit_privilege;
		private long? _likes;
		private int? _chunk_height;
		private pGameMode? _game_mode;
		private int? _online;
		private int? _template_id;
		private long? _visits;
		private int? _days_till_expiration;
		private int? _map_size;
		private bool? _is_rentable;
		/// <summary>
		/// Allocated once and never replaced, so spawn_zones is never null. Deserialization and
		/// callers fill this same instance.
		/// </summary>
		private readonly List<pSpawnZone> _spawn_zones = new List<pSpawnZone>();
		private int? _max_bonus_chunks;
		private int? _bonus_chunks_scan_radius;
		private long? _owner_id;
		private int? _server_id;
		private bool? _allows_friend_fight;
		private bool? _collide_players;
		private bool? _is_ready;

		/// <summary>
		/// Plain two's-complement varint, as with every TwosComplement field here, so a negative id
		/// still encodes, taking ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long id
		{
			// Absent reads as 0, the same as an explicit 0, so only idSpecified can tell the two
			// apart.
			get { return _id ?? default(long); }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// The assignment runs only when the requested state differs from the current one.
				// For example, with _id null and value true, the test is true == true, so _id
				// becomes this.id, which is 0. With _id = 5 and value true, the test is true ==
				// false and 5 is kept. With _id = 5 and value false, the test is false == false
				// and _id is cleared to null.
				if (value == (_id == null))
					_id = value ? this.id : (long?)null;
			}
		}
		/// <summary>
		/// protobuf-net calls ShouldSerializeX before writing member X and skips the tag when it
		/// returns false. ResetX follows the System.ComponentModel convention and clears presence
		/// rather than storing a default value.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			// Absent reads as an empty string rather than null. Because the setter stores its
			// argument as given, assigning null clears presence and makes nameSpecified false.
			get { return _name ?? ""; }
			set { _name = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool nameSpecified
		{
			get { return _name != null; }
			set
			{
				// Turning the flag on for an absent name stores "", taken from the getter above.
				// Turning it off discards the text.
				if (value == (_name == null))
					_name = value ? this.name : (string)null;
			}
		}
		private bool ShouldSerializename() { return nameSpecified; }
		private void Resetname() { nameSpecified = false; }

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"join_privilege", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public pMapPrivilege join_privilege
		{
			// When absent, this reads as the enum's zero value, which is whatever pMapPrivilege
			// member is numbered 0, if one exists.
			get { return _join_privilege ?? default(pMapPrivilege); }
			set { _join_privilege = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool join_privilegeSpecified
		{
			get { return _join_privilege != null; }
			set
			{
				if (value == (_join_privilege == null))
					_join_privilege = value ? this.join_privilege : (pMapPrivilege?)null;
			}
		}
		private bool ShouldSerializejoin_privilege() { return join_privilegeSpecified; }
		private void Resetjoin_privilege() { join_privilegeSpecified = false; }

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"edit_privilege", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public pMapPrivilege edit_privilege
		{
			// Reads with the same zero-value fallback as join_privilege, and its presence is
			// tracked separately from it.
			get { return _edit_privilege ?? default(pMapPrivilege); }
			set { _edit_privilege = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool edit_privilegeSpecified
		{
			get { return _edit_privilege != null; }
			set
			{
				if (value == (_edit_privilege == null))
					_edit_privilege = value ? this.edit_privilege : (pMapPrivilege?)null;
			}
		}
		private bool ShouldSerializeedit_privilege() { return edit_privilegeSpecified; }
		private void Resetedit_privilege() { edit_privilegeSpecified = false; }

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"likes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long likes
		{
			get { return _likes ?? default(long); }
			// Any assignment marks the field present, so setting likes = 0 makes likesSpecified
			// true and writes tag 5 with a zero value.
			set { _likes = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool likesSpecified
		{
			get { return _likes != null; }
			set
			{
				if (value == (_likes == null))
					_likes = value ? this.likes : (long?)null;
			}
		}
		private bool ShouldSerializelikes() { return likesSpecified; }
		private void Resetlikes() { likesSpecified = false; }

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"chunk_height", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int chunk_height
		{
			// A 0 read from here can mean either an explicit zero or no value at all. Check
			// chunk_heightSpecified before treating 0 as real data.
			get { return _chunk_height ?? default(int); }
			set { _chunk_height = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool chunk_heightSpecified
		{
			get { return _chunk_height != null; }
			set
			{
				if (value == (_chunk_height == null))
					_chunk_height = value ? this.chunk_height : (int?)null;
			}
		}
		private bool ShouldSerializechunk_height() { return chunk_heightSpecified; }
		private void Resetchunk_height() { chunk_heightSpecified = false; }

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public pGameMode game_mode
		{
			// When absent, this falls back to the zero value of pGameMode.
			get { return _game_mode ?? default(pGameMode); }
			set { _game_mode = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool game_modeSpecified
		{
			get { return _game_mode != null; }
			set
			{
				if (value == (_game_mode == null))
					_game_mode = value ? this.game_mode : (pGameMode?)null;
			}
		}
		private bool ShouldSerializegame_mode() { return game_modeSpecified; }
		private void Resetgame_mode() { game_modeSpecified = false; }

		/// <summary>
		/// approximate
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int online
		{
			// When absent, this reads as 0.
			get { return _online ?? default(int); }
			set { _online = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool onlineSpecified
		{
			get { return _online != null; }
			set
			{
				if (value == (_online == null))
					_online = value ? this.online : (int?)null;
			}
		}
		private bool ShouldSerializeonline() { return onlineSpecified; }
		private void Resetonline() { onlineSpecified = false; }

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id ?? default(int); }
			set { _template_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool template_idSpecified
		{
			get { return _template_id != null; }
			set
			{
				if (value == (_template_id == null))
					_template_id = value ? this.template_id : (int?)null;
			}
		}
		private bool ShouldSerializetemplate_id() { return template_idSpecified; }
		private void Resettemplate_id() { template_idSpecified = false; }

		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"visits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long visits
		{
			get { return _visits ?? default(long); }
			set { _visits = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool visitsSpecified
		{
			get { return _visits != null; }
			set
			{
				if (value == (_visits == null))
					_visits = value ? this.visits : (long?)null;
			}
		}
		private bool ShouldSerializevisits() { return visitsSpecified; }
		private void Resetvisits() { visitsSpecified = false; }

		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"days_till_expiration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int days_till_expiration
		{
			// An explicit 0 and an absent value look the same through this getter.
			// days_till_expirationSpecified separates them.
			get { return _days_till_expiration ?? default(int); }
			set { _days_till_expiration = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool days_till_expirationSpecified
		{
			get { return _days_till_expiration != null; }
			set
			{
				if (value == (_days_till_expiration == null))
					_days_till_expiration = value ? this.days_till_expiration : (int?)null;
			}
		}
		private bool ShouldSerializedays_till_expiration() { return days_till_expirationSpecified; }
		private void Resetdays_till_expiration() { days_till_expirationSpecified = false; }

		/// <summary>
		/// normally max_build_space_size^2
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"map_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int map_size
		{
			// Absent reads as 0. This value is stored as given and is not derived from any other
			// field of this class.
			get { return _map_size ?? default(int); }
			set { _map_size = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool map_sizeSpecified
		{
			get { return _map_size != null; }
			set
			{
				if (value == (_map_size == null))
					_map_size = value ? this.map_size : (int?)null;
			}
		}
		private bool ShouldSerializemap_size() { return map_sizeSpecified; }
		private void Resetmap_size() { map_sizeSpecified = false; }

		/// <summary>
		/// Indicates if a copy of the map can be created by players
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"is_rentable", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_rentable
		{
			// Absent reads as false. With DataFormat.Default, a bool goes on the wire as a varint
			// 0 or 1.
			get { return _is_rentable ?? default(bool); }
			set { _is_rentable = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool is_rentableSpecified
		{
			get { return _is_rentable != null; }
			set
			{
				if (value == (_is_rentable == null))
					_is_rentable = value ? this.is_rentable : (bool?)null;
			}
		}
		private bool ShouldSerializeis_rentable() { return is_rentableSpecified; }
		private void Resetis_rentable() { is_rentableSpecified = false; }

		/// <summary>
		/// Unlike the other members, this has no IsRequired setting, no Specified flag and no
		/// ShouldSerialize method. An empty list writes nothing, and each element is written as a
		/// separate tag-14 entry.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, Name=@"spawn_zones", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<pSpawnZone> spawn_zones
		{
			// There is no setter, so protobuf-net adds decoded elements to this existing list.
			// Deserializing into an object that already holds zones appends to them instead of
			// replacing them.
			get { return _spawn_zones; }
		}

		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"max_bonus_chunks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int max_bonus_chunks
		{
			// When absent, this reads as 0.
			get { return _max_bonus_chunks ?? default(int); }
			set { _max_bonus_chunks = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool max_bonus_chunksSpecified
		{
			get { return _max_bonus_chunks != null; }
			set
			{
				if (value == (_max_bonus_chunks == null))
					_max_bonus_chunks = value ? this.max_bonus_chunks : (int?)null;
			}
		}
		private bool ShouldSerializemax_bonus_chunks() { return max_bonus_chunksSpecified; }
		private void Resetmax_bonus_chunks() { max_bonus_chunksSpecified = false; }

		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"bonus_chunks_scan_radius", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bonus_chunks_scan_radius
		{
			// Absent reads as 0. Its presence is independent of max_bonus_chunks, so either can be
			// sent without the other.
			get { return _bonus_chunks_scan_radius ?? default(int); }
			set { _bonus_chunks_scan_radius = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool bonus_chunks_scan_radiusSpecified
		{
			get { return _bonus_chunks_scan_radius != null; }
			set
			{
				if (value == (_bonus_chunks_scan_radius == null))
					_bonus_chunks_scan_radius = value ? this.bonus_chunks_scan_radius : (int?)null;
			}
		}
		private bool ShouldSerializebonus_chunks_scan_radius() { return bonus_chunks_scan_radiusSpecified; }
		private void Resetbonus_chunks_scan_radius() { bonus_chunks_scan_radiusSpecified = false; }

		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"owner_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long owner_id
		{
			// Absent reads as 0, the same as for id.
			get { return _owner_id ?? default(long); }
			set { _owner_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool owner_idSpecified
		{
			get { return _owner_id != null; }
			set
			{
				if (value == (_owner_id == null))
					_owner_id = value ? this.owner_id : (long?)null;
			}
		}
		private bool ShouldSerializeowner_id() { return owner_idSpecified; }
		private void Resetowner_id() { owner_idSpecified = false; }

		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int server_id
		{
			// When absent, this reads as 0.
			get { return _server_id ?? default(int); }
			set { _server_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool server_idSpecified
		{
			get { return _server_id != null; }
			set
			{
				if (value == (_server_id == null))
					_server_id = value ? this.server_id : (int?)null;
			}
		}
		private bool ShouldSerializeserver_id() { return server_idSpecified; }
		private void Resetserver_id() { server_idSpecified = false; }

		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"allows_friend_fight", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool allows_friend_fight
		{
			// Absent reads as false, so a room that never sets this cannot be told apart from one
			// that sets it to false unless allows_friend_fightSpecified is checked.
			get { return _allows_friend_fight ?? default(bool); }
			set { _allows_friend_fight = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool allows_friend_fightSpecified
		{
			get { return _allows_friend_fight != null; }
			set
			{
				if (value == (_allows_friend_fight == null))
					_allows_friend_fight = value ? this.allows_friend_fight : (bool?)null;
			}
		}
		private bool ShouldSerializeallows_friend_fight() { return allows_friend_fightSpecified; }
		private void Resetallows_friend_fight() { allows_friend_fightSpecified = false; }

		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"collide_players", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool collide_players
		{
			// When absent, this reads as false.
			get { return _collide_players ?? default(bool); }
			set { _collide_players = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool collide_playersSpecified
		{
			get { return _collide_players != null; }
			set
			{
				if (value == (_collide_players == null))
					_collide_players = value ? this.collide_players : (bool?)null;
			}
		}
		private bool ShouldSerializecollide_players() { return collide_playersSpecified; }
		private void Resetcollide_players() { collide_playersSpecified = false; }

		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"is_ready", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_ready
		{
			// Only this member falls back to true instead of the type's default, so a message
			// without tag 21 reads as ready. To send false it must be assigned explicitly, which
			// also marks it present.
			get { return _is_ready ?? (bool)true; }
			set { _is_ready = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool is_readySpecified
		{
			get { return _is_ready != null; }
			set
			{
				// For an absent field, turning the flag on stores true, taken from the fallback
				// above, and not false as for the other bools.
				if (value == (_is_ready == null))
					_is_ready = value ? this.is_ready : (bool?)null;
			}
		}
		private bool ShouldSerializeis_ready() { return is_readySpecified; }
		private void Resetis_ready() { is_readySpecified = false; }

		/// <summary>
		/// Starts null and is created on demand by the helper below. It holds any tags that this
		/// class does not declare, so that they survive a read-then-write round trip.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// With createIfMissing false, this returns the current store, which may be null. With
		/// true, protobuf-net allocates the store into extensionObject through the ref argument.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
