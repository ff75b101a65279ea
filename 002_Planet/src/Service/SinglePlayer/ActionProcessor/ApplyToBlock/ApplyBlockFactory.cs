/*
 * Keeps the injected apply-to-block processors and exposes a copy of them as Processors. On
 * Release it hands them over together with the base factory's own objects.
 */
using System.Collections.Generic;
using Zenjector.Interface;
using Zenject;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    public class ApplyBlockFactory : ProcessFactory<IApplyToBlock>
    {
        private readonly List<IApplyToBlock> _applyToBlocks;

        public ApplyBlockFactory(DiContainer diContainer, List<IApplyToBlock> processors) : base(diContainer)
        {
            // Two separate lists, so clearing this one in Release leaves Processors untouched.
            _applyToBlocks = new List<IApplyToBlock>(processors);

            Processors = new List<IApplyToBlock>(_applyToBlocks);
        }

        public override IList<IReleasable> Release()
        {
            var objectsToRelease = base.Release();

            foreach (var apply in _applyToBlocks)
            {
                objectsToRelease.Add(apply);
            }

            // Cleared after handing over, so a second Release adds none of these processors.
            _applyToBlocks.Clear();

            return objectsToRelease;
        }
    }
}
