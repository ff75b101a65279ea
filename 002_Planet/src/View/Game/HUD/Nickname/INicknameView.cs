/*
 * Contract for a pooled, runtime-instantiated nickname view bound to an entity nickname target,
 * set up with a distance and a maximum distance.
 */
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Planet.View.Entity;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Nickname
{
   public interface INicknameView : IPoolable, IRuntimeInstantiatedItem
   {
      IEntityNickname Target { get; }
      void Initialize(IEntityNickname target, float distance, float maxDistance);
   }
}
