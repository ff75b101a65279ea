/*
 * Turns a PlayerMoveActionData snapshot into the protocol move message. The message holds the
 * chunk and in-chunk position, integer pitch and yaw, and a timestamp and duration, plus an
 * optional movement type, fall height and body contacts. Optional fields are written only when
 * they carry information. Body contacts come as a packed integer in which each contact has a
 * presence bit and a value bit.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.View.Entity;
using protocol;
using UnityEngine;

namespace Planet.Model.Network.Protobuf.Action
{
    public class PlayerMoveAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.PLAYER_MOVE_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.player_move_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        /// <summary>
        /// Pitch and Yaw are cast to int, which truncates toward zero: a yaw of 89.7 is sent as 89,
        /// and -10.4 as -10.
        /// </summary>
        public PlayerMoveAction(PlayerMoveActionData moveData)
        {
            var originalAction = new pPlayerMoveAction
            {
                player_position = new pMapPosition
                {
                    chunk_position = new pChunkPosition
                    {
                        x = moveData.ChunkPosition.X,
                        z = moveData.ChunkPosition.Z
                    },
                    pitch = (int)moveData.Pitch,
                    yaw = (int)moveData.Yaw,
                    x = moveData.BlockPosition.x,
                    y = moveData.BlockPosition.y,
                    z = moveData.BlockPosition.z
                },
                moved_at = moveData.MoveTimestampMs,
                duration = moveData.DurationMs,
            };

            // The movement type is nullable, and without a value the type field is left unset.
            if (moveData.MovementType != null)
                originalAction.type = moveData.MovementType.Value;

            // A fall height within 1e-06 of zero, as judged by MathU.Approximately, is not sent,
            // so moves without a fall carry no fall_height.
            if (!MathU.Approximately(moveData.FallHeight, 0.0f, 1e-06f))
                originalAction.fall_height = moveData.FallHeight;

            var bodyContacts = moveData.BodyContactsData;
            // 1365 is the sum of 1, 4, 16, 64, 256 and 1024, the presence bits of the six
            // contacts. If none of them is set, bodyContacts stays null.
            if ((bodyContacts & 1365) != 0)//Проверка наличия хоть одного контакта
            {
                originalAction.bodyContacts = new pBodyContacts();

                // Each present bit is followed by its value bit. For example, with bodyContacts 12
                // (4 | 8), only water is present, so in_water becomes true and every other contact
                // field stays unset.
                if ((bodyContacts & 1) == 1)
                    originalAction.bodyContacts.in_lava = (bodyContacts & 2) == 2;
                if ((bodyContacts & 4) == 4)
                    originalAction.bodyContacts.in_water = (bodyContacts & 8) == 8;
                if ((bodyContacts & 16) == 16)
                    originalAction.bodyContacts.in_fire = (bodyContacts & 32) == 32;
                //Условие обязательно проверяет маску, т.к. неуказанное значение означает false
                if ((bodyContacts & 64) == 64)
                    originalAction.bodyContacts.head_in_water = (bodyContacts & 128) == 128;
                if ((bodyContacts & 256) == 256)
                    originalAction.bodyContacts.touches_cactus = (bodyContacts & 512) == 512;
                if ((bodyContacts & 1024) == 1024)
                    originalAction.bodyContacts.walled = (bodyContacts & 2048) == 2048;
            }

            Msg.player_move_action = originalAction;
        }

        /// <summary>
        /// bodyContacts may be null, so its fields are read with ?. and print empty when absent.
        /// </summary>
        public override string ToString()
        {
            var position = Msg.player_move_action.player_position;
            return string.Format("pPlayerMoveAction. pChunkPosition: {0}, {1}; pPositionInChunk: {2}, {3}, {4}; rotation: {5}, {6}; fall_height: {7}; moved_at: {8}; movementType: {9}; duration: {10}" +
                                 "; bodyContacts.in_water: {11}; bodyContacts.head_in_water: {12}", 
                position.chunk_position.x,
                position.chunk_position.z,
                position.x,
                position.y,
                position.z,
                position.pitch,
                position.yaw,
                Msg.player_move_action.fall_height,
                ((pPlayerMoveAction)ProtoMessage).moved_at,
                Msg.player_move_action.type,
                Msg.player_move_action.duration,
                Msg.player_move_action.bodyContacts?.in_water,
                Msg.player_move_action.bodyContacts?.head_in_water);
        }
    }
}
