/*
 * Adds to Message a required application state and a logging flag that is false unless overridden.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf;

public abstract class ProtoAction : Message
{
    public abstract ApplicationState RequiredApplicationState { get; }
    public virtual bool Logging => false;
}
