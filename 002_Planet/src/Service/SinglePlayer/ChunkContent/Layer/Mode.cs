/*
 * Lists three modes, with CoolWarm first and so equal to 0; the namespace spells SinglePlayer with
 * a capital P, unlike the Singleplayer namespaces.
 */
namespace Planet.Service.SinglePlayer.ChunkContent.Layer
{
    public enum Mode
    {
        CoolWarm,
        HeatIce,
        Special
    }
}
