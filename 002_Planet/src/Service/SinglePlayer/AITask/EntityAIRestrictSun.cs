/*
 * Makes a mob's path navigation avoid sunlight while the time controller reports day.
 * StartExecuting turns IsAvoidSun on and logs the mob id, and ResetTask turns it off again.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Tools;
using Planet.Tools;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIRestrictSun : EntityAIBase, IEntityAIRestrictSun
    {
        private readonly IToolsService _toolsService;

        public EntityAIRestrictSun(IToolsService toolsService)
        {
            _toolsService = toolsService;
        }

        public override void ResetTask()
        {
            base.ResetTask();
            Mob.PathNavigate.IsAvoidSun = false;
        }

        public override bool ShouldExecute()
        {
            return _toolsService.TimeController.IsDay;
        }

        public override void StartExecuting()
        {
            // The message is built inside a lambda, so the string is only formed if the logger
            // invokes it.
            SLogger.Log(SLogger.LogComponents.Mobs, () => "Start EntityAIRestrictSun: " + Mob.Id);
            Mob.PathNavigate.IsAvoidSun = true;
        }
    }
}
