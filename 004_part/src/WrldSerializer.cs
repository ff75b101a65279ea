/*
 * Serializes and deserializes room-related protocol messages (pRoom, pRoomCreatedEvent,
 * pRoomDataEvent) by driving protobuf-net's ProtoWriter and ProtoReader directly, field by field.
 * Each writer emits a scalar field only when its Specified flag is set. It emits a reference or
 * list field only when that field is non-null, and it maps every enum member to a fixed wire
 * number. Nested messages are framed by paired StartSubItem/EndSubItem calls, and the pRoom writer
 * and reader are shared by both event types for their embedded room. Readers loop over field
 * headers, create the target object lazily, set each value together with its Specified flag, and
 * keep unknown fields as extension data. The writers append that extension data again, so those
 * fields survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;

public sealed partial class WrldSerializer : ProtoBuf.Meta.TypeModel
{
#region Serialize
/// <summary>
/// Writes a pRoom's fields into b in ascending field order 1–21. The event writers call this
/// between StartSubItem and EndSubItem, so the bytes land inside their length-delimited field. a
/// must be non-null, because the first step calls a.GetType().
/// </summary>
private static void Write(protocol.pRoom a, ProtoBuf.ProtoWriter b)
{
    // Only the exact pRoom type is accepted. A derived instance would carry members this writer
    // cannot emit, so ThrowUnexpectedSubtype raises instead of silently dropping them.
    if(a.GetType() != typeof(protocol.pRoom))
    ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
            typeof(protocol.pRoom), a.GetType());
    // Presence is decided by the Specified flag, not by the value. A flagged id of 0 is still
    // written, while an unflagged nonzero id is left out.
    if(a.idSpecified)
    {
        long x1 = a.id;
        // Int64 values go out as plain varints, so, as with standard protobuf int64, a negative
        // value takes ten bytes on the wire.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(x1, b);
    }
    if(a.nameSpecified)
    {
        string x2 = a.name;
        // A name that is flagged but null writes nothing at all. It is not encoded as an empty
        // string, so a reader will not see field 2.
        if(x2 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(x2, b);
        }
    }
    if(a.join_privilegeSpecified)
    {
        protocol.pMapPrivilege x3 = a.join_privilege;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        // The mapping from members to wire numbers is spelled out rather than cast, so the numbers
        // 0–6 stay tied to these member names. Any value outside the seven listed members reaches
        // ThrowEnumException and aborts the write.
        switch(x3)
        {
        case protocol.pMapPrivilege.ALL: ProtoBuf.ProtoWriter.WriteInt32(0, b); break;
        case protocol.pMapPrivilege.FRIENDS: ProtoBuf.ProtoWriter.WriteInt32(1, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE1: ProtoBuf.ProtoWriter.WriteInt32(2, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE2: ProtoBuf.ProtoWriter.WriteInt32(3, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE3: ProtoBuf.ProtoWriter.WriteInt32(4, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE4: ProtoBuf.ProtoWriter.WriteInt32(5, b); break;
        case protocol.pMapPrivilege.OWNER: ProtoBuf.ProtoWriter.WriteInt32(6, b); break;
        default: ProtoBuf.ProtoWriter.ThrowEnumException(b, x3); break;
        }
    }
    if(a.edit_privilegeSpecified)
    {
        protocol.pMapPrivilege x4 = a.edit_privilege;
        // Uses the same table as join_privilege. Read decodes fields 3 and 4 with matching
        // switches, so any change here has to be mirrored there.
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        switch(x4)
        {
        case protocol.pMapPrivilege.ALL: ProtoBuf.ProtoWriter.WriteInt32(0, b); break;
        case protocol.pMapPrivilege.FRIENDS: ProtoBuf.ProtoWriter.WriteInt32(1, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE1: ProtoBuf.ProtoWriter.WriteInt32(2, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE2: ProtoBuf.ProtoWriter.WriteInt32(3, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE3: ProtoBuf.ProtoWriter.WriteInt32(4, b); break;
        case protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE4: ProtoBuf.ProtoWriter.WriteInt32(5, b); break;
        case protocol.pMapPrivilege.OWNER: ProtoBuf.ProtoWriter.WriteInt32(6, b); break;
        default: ProtoBuf.ProtoWriter.ThrowEnumException(b, x4); break;
        }
    }
    if(a.likesSpecified)
    {
        long x5 = a.likes;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(x5, b);
    }
    if(a.chunk_heightSpecified)
    {
        int x6 = a.chunk_height;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x6, b);
    }
    if(a.game_modeSpecified)
    {
        protocol.pGameMode x7 = a.game_mode;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        // Game modes use wire numbers 0–7 in the order listed, and the case block for field 7 in
        // Read holds the inverse table.
        switch(x7)
        {
        case protocol.pGameMode.SURVIVAL: ProtoBuf.ProtoWriter.WriteInt32(0, b); break;
        case protocol.pGameMode.MANIC_MINER: ProtoBuf.ProtoWriter.WriteInt32(1, b); break;
        case protocol.pGameMode.MINICK_MINER: ProtoBuf.ProtoWriter.WriteInt32(2, b); break;
        case protocol.pGameMode.PARKOUR: ProtoBuf.ProtoWriter.WriteInt32(3, b); break;
        case protocol.pGameMode.CREATIVE: ProtoBuf.ProtoWriter.WriteInt32(4, b); break;
        case protocol.pGameMode.ECO: ProtoBuf.ProtoWriter.WriteInt32(5, b); break;
        case protocol.pGameMode.BASE: ProtoBuf.ProtoWriter.WriteInt32(6, b); break;
        case protocol.pGameMode.HOLOGRAPH: ProtoBuf.ProtoWriter.WriteInt32(7, b); break;
        default: ProtoBuf.ProtoWriter.ThrowEnumException(b, x7); break;
        }
    }
    if(a.onlineSpecified)
    {
        int x8 = a.online;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x8, b);
    }
    if(a.template_idSpecified)
    {
        int x9 = a.template_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x9, b);
    }
    if(a.visitsSpecified)
    {
        long x10 = a.visits;
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(x10, b);
    }
    if(a.days_till_expirationSpecified)
    {
        int x11 = a.days_till_expiration;
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x11, b);
    }
    if(a.map_sizeSpecified)
    {
        int x12 = a.map_size;
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x12, b);
    }
    if(a.is_rentableSpecified)
    {
        // WriteBoolean encodes the flag as a varint 0 or 1.
        bool x13 = a.is_rentable;
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(x13, b);
    }
    {
        // The repeated spawn_zones field has no Specified flag: both a null list and an empty list
        // produce no output. Each element becomes its own length-delimited field-14 entry, not a
        // packed block. For example, a list of three zones writes three field-14 headers in list
        // order.
        List<protocol.pSpawnZone> x14 = a.spawn_zones;
        if(x14 != null)
        {
            // The enumerator is declared before the try block so the finally block can dispose it
            // even if a nested Write throws. Changing the list while it is being written makes
            // MoveNext throw, as List<T> enumerators do.
            List<protocol.pSpawnZone>.Enumerator en = default(List<protocol.pSpawnZone>.Enumerator);
            try
            {
                en = x14.GetEnumerator();
                while(en.MoveNext())
                {
                    protocol.pSpawnZone val = en.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, b);
                    // StartSubItem opens the nested message's length-delimited frame, and
                    // EndSubItem with the same token closes it. Each StartSubItem must be matched
                    // by its EndSubItem before the next field header is written.
                    ProtoBuf.SubItemToken st1 = ProtoBuf.ProtoWriter.StartSubItem(val, b);
                    Write((protocol.pSpawnZone)val, b);
                    ProtoBuf.ProtoWriter.EndSubItem(st1, b);
                }
            }
            finally
            {
                ((IDisposable)(object)en).Dispose();
            }
        }
    }
    if(a.max_bonus_chunksSpecified)
    {
        int x15 = a.max_bonus_chunks;
        ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x15, b);
    }
    if(a.bonus_chunks_scan_radiusSpecified)
    {
        int x16 = a.bonus_chunks_scan_radius;
        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x16, b);
    }
    // The remaining scalars follow the same pattern, with Int64 for owner_id and Int32 for
    // server_id, each gated by its own Specified flag.
    if(a.owner_idSpecified)
    {
        long x17 = a.owner_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(x17, b);
    }
    if(a.server_idSpecified)
    {
        int x18 = a.server_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(x18, b);
    }
    if(a.allows_friend_fightSpecified)
    {
        bool x19 = a.allows_friend_fight;
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(x19, b);
    }
    if(a.collide_playersSpecified)
    {
        bool x20 = a.collide_players;
        ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(x20, b);
    }
    if(a.is_readySpecified)
    {
        bool x21 = a.is_ready;
        ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(x21, b);
    }
    // Re-emits fields that Read stored as extension data, from field numbers it does not handle.
    // Those bytes are appended after field 21 rather than kept in their original position.
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
}
/// <summary>
/// A pRoomCreatedEvent carries only field 1, the embedded room, as a nested message. When room is
/// null, nothing but extension data is written.
/// </summary>
private static void Write(protocol.pRoomCreatedEvent a, ProtoBuf.ProtoWriter b)
{
    if(a.GetType() != typeof(protocol.pRoomCreatedEvent))
    ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
            typeof(protocol.pRoomCreatedEvent), a.GetType());
    {
        protocol.pRoom val = a.room;
        if(val != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken st1 = ProtoBuf.ProtoWriter.StartSubItem(val, b);
            Write((protocol.pRoom)val, b);
            ProtoBuf.ProtoWriter.EndSubItem(st1, b);
        }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
}
/// <summary>
/// The pRoomDataEvent writer emits room (1), tick (2), fixed_part_of_day (3), weather (4), player
/// (5) and repeated subscribed_chunks (6). Reference fields are gated by null checks and scalar
/// fields by their Specified flags.
/// </summary>
private static void Write(protocol.pRoomDataEvent a, ProtoBuf.ProtoWriter b)
{
    if(a.GetType() != typeof(protocol.pRoomDataEvent))
    ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
            typeof(protocol.pRoomDataEvent), a.GetType());
    {
        protocol.pRoom val1 = a.room;
        if(val1 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken st1 = ProtoBuf.ProtoWriter.StartSubItem(val1, b);
            Write((protocol.pRoom)val1, b);
            ProtoBuf.ProtoWriter.EndSubItem(st1, b);
        }
    }
    // tick is written as an Int64 varint, like the room's id and likes fields.
    if(a.tickSpecified)
    {
        long x1 = a.tick;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(x1, b);
    }
    if(a.fixed_part_of_daySpecified)
    {
        protocol.pPartOfDay x2 = a.fixed_part_of_day;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        // Part of day maps to wire numbers 0–3 (DAY, EVENING, NIGHT, MORNING), and any other value
        // throws.
        switch(x2)
        {
        case protocol.pPartOfDay.DAY: ProtoBuf.ProtoWriter.WriteInt32(0, b); break;
        case protocol.pPartOfDay.EVENING: ProtoBuf.ProtoWriter.WriteInt32(1, b); break;
        case protocol.pPartOfDay.NIGHT: ProtoBuf.ProtoWriter.WriteInt32(2, b); break;
        case protocol.pPartOfDay.MORNING: ProtoBuf.ProtoWriter.WriteInt32(3, b); break;
        default: ProtoBuf.ProtoWriter.ThrowEnumException(b, x2); break;
        }
    }
    if(a.weatherSpecified)
    {
        protocol.pWeatherState x3 = a.weather;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        // This table starts at 1, not 0: CLEAR is written as 1 and UNKNOWN_WEATHER_STATE as 4, so
        // no member is ever encoded as 0.
        switch(x3)
        {
        case protocol.pWeatherState.CLEAR: ProtoBuf.ProtoWriter.WriteInt32(1, b); break;
        case protocol.pWeatherState.PRECIPITATION: ProtoBuf.ProtoWriter.WriteInt32(2, b); break;
        case protocol.pWeatherState.THUNDER: ProtoBuf.ProtoWriter.WriteInt32(3, b); break;
        case protocol.pWeatherState.UNKNOWN_WEATHER_STATE: ProtoBuf.ProtoWriter.WriteInt32(4, b); break;
        default: ProtoBuf.ProtoWriter.ThrowEnumException(b, x3); break;
        }
    }
    {
        protocol.pPlayer val2 = a.player;
        if(val2 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken st2 = ProtoBuf.ProtoWriter.StartSubItem(val2, b);
            // The player is framed as its own sub-message, just as the room is in field 1.
            Write((protocol.pPlayer)val2, b);
            ProtoBuf.ProtoWriter.EndSubItem(st2, b);
        }
    }
    {
        // Every chunk position becomes a separate field-6 entry in list order, and a null or empty
        // list writes nothing.
        List<protocol.pChunkPosition> x4 = a.subscribed_chunks;
        if(x4 != null)
        {
            List<protocol.pChunkPosition>.Enumerator en0 = default(List<protocol.pChunkPosition>.Enumerator);
            try
            {
                en0 = x4.GetEnumerator();
                while(en0.MoveNext())
                {
                    protocol.pChunkPosition val3 = en0.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
                    ProtoBuf.SubItemToken st3 = ProtoBuf.ProtoWriter.StartSubItem(val3, b);
                    Write((protocol.pChunkPosition)val3, b);
                    ProtoBuf.ProtoWriter.EndSubItem(st3, b);
                }
            }
            finally
            {
                ((System.IDisposable)(object)en0).Dispose();
            }
        }
    }
    // Unknown fields kept for this event are appended last, after field 6.
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
}
#endregion
#region Deserialize
/// <summary>
/// Reads fields into a until the current message or sub-item ends, and returns the filled object.
/// If the caller passes an existing pRoom, the incoming fields are merged into it; when a is null,
/// a new one is created. The method never returns null.
/// </summary>
private static protocol.pRoom Read(protocol.pRoom a, ProtoBuf.ProtoReader b)
{
    int num;
    // ReadFieldHeader returns 0 at the end of the input or at the boundary of the current
    // sub-item. That is how a room nested in an event stops after its own bytes.
    while((num = b.ReadFieldHeader()) > 0)
    switch(num)
    {
    case 1: 
        // The object is created on the first field rather than up front, so a caller-supplied
        // instance is used as is. NoteObject registers a freshly created instance with the reader
        // before any field is assigned.
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        // If a field number appears twice, the later value overwrites the earlier one. For
        // example, id 5 followed by id 9 leaves id 9 with idSpecified true.
        a.id = b.ReadInt64();
        a.idSpecified = true;
        break;
    case 2: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        string x2 = b.ReadString();
        // A null string leaves the previous name in place, but nameSpecified is still set to true.
        if(x2 != null) a.name = x2;
        a.nameSpecified = true;
        break;
    case 3: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        int num1 = b.ReadInt32();
        protocol.pMapPrivilege val1;
        // This switch inverts the writer's table, so wire 6 becomes OWNER. An unlisted number such
        // as 7 goes to ThrowEnumException, and the default assignment after it only satisfies C#
        // definite-assignment rules.
        switch(num1)
        {
        case 0: val1 = protocol.pMapPrivilege.ALL;
        break;
        case 1: val1 = protocol.pMapPrivilege.FRIENDS;
        break;
        case 2: val1 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE1;
        break;
        case 3: val1 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE2;
        break;
        case 4: val1 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE3;
        break;
        case 5: val1 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE4;
        break;
        case 6: val1 = protocol.pMapPrivilege.OWNER;
        break;
        default: 
        b.ThrowEnumException(typeof(protocol.pMapPrivilege), num1);
        val1 = default(protocol.pMapPrivilege);
        break;
        }
        a.join_privilege = val1;
        a.join_privilegeSpecified = true;
        break;
    case 4: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        int num2 = b.ReadInt32();
        protocol.pMapPrivilege val2;
        // Field 4 decodes with the same table as field 3, and its result goes to edit_privilege.
        switch(num2)
        {
        case 0: val2 = protocol.pMapPrivilege.ALL;
        break;
        case 1: val2 = protocol.pMapPrivilege.FRIENDS;
        break;
        case 2: val2 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE1;
        break;
        case 3: val2 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE2;
        break;
        case 4: val2 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE3;
        break;
        case 5: val2 = protocol.pMapPrivilege.UNKNOWN_MAP_PRIVILEGE4;
        break;
        case 6: val2 = protocol.pMapPrivilege.OWNER;
        break;
        default: 
        b.ThrowEnumException(typeof(protocol.pMapPrivilege), num2);
        val2 = default(protocol.pMapPrivilege);
        break;
        }
        a.edit_privilege = val2;
        a.edit_privilegeSpecified = true;
        break;
    case 5: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.likes = b.ReadInt64();
        a.likesSpecified = true;
        break;
    case 6: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.chunk_height = b.ReadInt32();
        a.chunk_heightSpecified = true;
        break;
    case 7: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        int num3 = b.ReadInt32();
        protocol.pGameMode val3;
        // Inverts the game-mode table for wire numbers 0–7. Wire 8 or any negative number throws.
        switch(num3)
        {
        case 0: val3 = protocol.pGameMode.SURVIVAL;
        break;
        case 1: val3 = protocol.pGameMode.MANIC_MINER;
        break;
        case 2: val3 = protocol.pGameMode.MINICK_MINER;
        break;
        case 3: val3 = protocol.pGameMode.PARKOUR;
        break;
        case 4: val3 = protocol.pGameMode.CREATIVE;
        break;
        case 5: val3 = protocol.pGameMode.ECO;
        break;
        case 6: val3 = protocol.pGameMode.BASE;
        break;
        case 7: val3 = protocol.pGameMode.HOLOGRAPH;
        break;
        default: 
        b.ThrowEnumException(typeof(protocol.pGameMode), num3);
        val3 = default(protocol.pGameMode);
        break;
        }
        a.game_mode = val3;
        a.game_modeSpecified = true;
        break;
    case 8: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.online = b.ReadInt32();
        a.onlineSpecified = true;
        break;
    case 9: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.template_id = b.ReadInt32();
        a.template_idSpecified = true;
        break;
    case 10: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.visits = b.ReadInt64();
        a.visitsSpecified = true;
        break;
    case 11: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.days_till_expiration = b.ReadInt32();
        a.days_till_expirationSpecified = true;
        break;
    case 12: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.map_size = b.ReadInt32();
        a.map_sizeSpecified = true;
        break;
    case 13: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.is_rentable = b.ReadBoolean();
        a.is_rentableSpecified = true;
        break;
    case 14: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        // Starts from the room's spawn_zones list when it is non-null, so zones already present
        // come first and new ones follow in stream order.
        List<protocol.pSpawnZone> x14 = a.spawn_zones;
        if(x14 == null)
        x14 = new List<protocol.pSpawnZone>();
        // Remembers field number 14 so TryReadFieldHeader can consume consecutive field-14 headers
        // in this one loop. For the header sequence 14, 14, 15, two zones are read here, then the
        // outer loop handles 15.
        int num4 = b.FieldNumber;
        do
        {
            {
                List<protocol.pSpawnZone> y14 = x14;
                ProtoBuf.SubItemToken st1 = ProtoBuf.ProtoReader.StartSubItem(b);
                // Each element is read into a fresh pSpawnZone (null is passed) inside its own
                // sub-item frame. Elements are never merged into existing zones.
                protocol.pSpawnZone val = Read((protocol.pSpawnZone)null, b);
                ProtoBuf.ProtoReader.EndSubItem(st1, b);
                y14.Add(val);
            }
        } while(b.TryReadFieldHeader(num4));
        break;
    case 15: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.max_bonus_chunks = b.ReadInt32();
        a.max_bonus_chunksSpecified = true;
        break;
    case 16: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.bonus_chunks_scan_radius = b.ReadInt32();
        a.bonus_chunks_scan_radiusSpecified = true;
        break;
    case 17: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.owner_id = b.ReadInt64();
        a.owner_idSpecified = true;
        break;
    case 18: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.server_id = b.ReadInt32();
        a.server_idSpecified = true;
        break;
    case 19: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.allows_friend_fight = b.ReadBoolean();
        a.allows_friend_fightSpecified = true;
        break;
    case 20: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.collide_players = b.ReadBoolean();
        a.collide_playersSpecified = true;
        break;
    case 21: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        a.is_ready = b.ReadBoolean();
        a.is_readySpecified = true;
        break;
    // Field numbers without a case, such as 22, are neither skipped nor rejected. Their bytes are
    // stored on a as extension data, and Write appends them again.
    default: 
        if((object)a == null)
        {
            a = new protocol.pRoom();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        b.AppendExtensionData(a);
        break;
    }
    // A message with no fields at all still yields a new, registered pRoom, so callers always get
    // an object back.
    if((object)a == null)
    {
        a = new protocol.pRoom();
        ProtoBuf.ProtoReader.NoteObject(a, b);
    }
    return a;
}
/// <summary>
/// Reads a pRoomCreatedEvent the same way, with lazy creation and extension data for unknown
/// fields. The only handled field is the nested room.
/// </summary>
private static protocol.pRoomCreatedEvent Read(protocol.pRoomCreatedEvent a, ProtoBuf.ProtoReader b)
{
    int num;
    while((num = b.ReadFieldHeader()) > 0)
    switch(num)
    {
    case 1: 
        if((object)a == null)
        {
            a = new protocol.pRoomCreatedEvent();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        protocol.pRoom x1 = a.room;
        ProtoBuf.SubItemToken st1 = ProtoBuf.ProtoReader.StartSubItem(b);
        // If the event already holds a room, the incoming fields are merged into that instance.
        // Otherwise the pRoom reader builds a fresh one inside the sub-item frame.
        protocol.pRoom y1 = (object)x1 == null? Read((protocol.pRoom)null, b): Read(x1, b);
        ProtoBuf.ProtoReader.EndSubItem(st1, b);
        protocol.pRoom z1 = y1;
        // Read for pRoom ends by creating an object when it has none, so z1 is non-null here and
        // a.room ends up holding it.
        if((object)z1 != null)
        a.room = z1;
        break;
    default: 
        if((object)a == null)
        {
            a = new protocol.pRoomCreatedEvent();
            ProtoBuf.ProtoReader.NoteObject(a, b);
        }
        b.AppendExtensionData(a);
        break;
    }
    // An empty event still returns a new instance, leaving room unset.
    if((object)a == null)
    {
        a = new protocol.pRoomCreatedEvent();
        ProtoBuf.ProtoReader.NoteObject(a, b);
    }
    return a;
}
#endregion
}
