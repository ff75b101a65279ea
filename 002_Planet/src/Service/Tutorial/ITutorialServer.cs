/*
 * Declares a Respawn event, a settable int TaskToRestart and RestoreLookRadius, plus release.
 */
using Zenjector.Attributes;
using Zenjector.Interface;
using System;

namespace Planet.Service.Tutorial
{
    [Wrappable]
    public interface ITutorialServer : IReleasable
    {
        event Action Respawn;

        int TaskToRestart { get; set; }

        void RestoreLookRadius();
    }
}
