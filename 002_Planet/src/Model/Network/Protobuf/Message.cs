/*
 * Base for outgoing protobuf actions: it lazily creates one pMessage and stamps its type in the
 * constructor from the subclass's ProtoActionType.
 */
using System;
using protocol;
using UnityEngine;

// ReSharper disable once CheckNamespace

namespace Planet.Model.Network.Protobuf
{
    public abstract class Message
    {
        private pMessage _msg;

        /// <summary>
        /// This runs before any subclass constructor body, so ProtoActionType overrides must not
        /// rely on fields those bodies set.
        /// </summary>
        protected Message()
        {
            Msg.type = ProtoActionType;
        }

        public abstract pMessage.Type ProtoActionType { get; }
        protected abstract ProtoBuf.IExtensible ProtoMessage { get; }
        public pMessage Msg
        {
            get
            {
                if (_msg == null)
                {
                    _msg = new pMessage();
                }

                return _msg;
            }
        }

        public virtual bool IsHumanAction
        {
            get { return true; }
        }
        
        public override string ToString()
        {
            return ProtoActionType.ToString();
        }
    }
}
