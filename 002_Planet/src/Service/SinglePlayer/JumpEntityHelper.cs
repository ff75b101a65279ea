/*
 * Delays a jump request by one step. SetJumping latches a flag, and DoJump copies it into the
 * entity's IsJumping and clears it, so each request affects exactly one DoJump.
 */
namespace Planet.Service.Singleplayer
{
    using Planet.Model.Singleplayer.Entity;

    public class JumpEntityHelper : IJumpEntityHelper
    {
        public JumpEntityHelper(ISingleplayerEntity entity)
        {
            this._entity = entity;
        }

        public void DoJump()
        {
            this._entity.IsJumping = this._isJumping;
            this._isJumping = false;
        }
        
        public void SetJumping()
        {
            this._isJumping = true;
        }


        private readonly ISingleplayerEntity _entity;
        private bool _isJumping;


    }
}
