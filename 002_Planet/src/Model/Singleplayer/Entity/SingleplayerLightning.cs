/*
 * A short-lived entity that runs the normal entity update for a few ticks and then destroys
 * itself.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerLightning : SingleplayerEntity, ISingleplayerLightning
    {
        public const int TTL = 5;
        private int _tick;

        public override EntityType EntityType => EntityType.Lightning;

        public SingleplayerLightning(IMap map, IToolsService toolsService) : base(map, toolsService)
        {
        }

        protected override void OnEntityUpdate()
        {
            // With TTL 5, updates that see _tick 0 through 5 run normally, which is six updates.
            // The seventh update destroys the entity.
            if (_tick++ <= TTL)
            {
                base.OnEntityUpdate();
            }
            else
            {
                OnDestroy();
            }
        }
    }
}
