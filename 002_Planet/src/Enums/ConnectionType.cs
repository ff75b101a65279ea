/*
 * Two transport kinds with explicit values: Tcp is 0 and Udt is 1.
 */
namespace Planet.Enums
{
    public enum ConnectionType
    {
        Tcp = 0,

        Udt = 1
    }
}
