/*
 * Extends IPositionInfoController with a PositionBarClick event and a setter for map support.
 */
using System;

namespace Planet.Controller.Game.HUD.PositionInfo
{
    public interface ICreativePositionInfoController : IPositionInfoController
    {
        event Action PositionBarClick;
        
        void SetMapSupportedState(bool isSupported);
    }
}
