/*
 * Handles a creative hand action by doing nothing: Process changes no state, sends no event and
 * returns null.
 */
using System.Collections.Generic;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class CreativeHandActionProcessor : BaseActionProcess
    {
        public CreativeHandActionProcessor(IProcessEventService processEventService) : base(processEventService)
        {
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            return null;
        }
    }
}
