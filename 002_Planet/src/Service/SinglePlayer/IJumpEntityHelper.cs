/*
 * Declares a jump helper with separate SetJumping and DoJump calls.
 */
namespace Planet.Service.Singleplayer
{
    public interface IJumpEntityHelper
    {
        void DoJump();
        void SetJumping();
    }
}
