/*
 * Living-entity compositor whose Release returns every registered component implementing
 * IReleasable, collected by the base type scan.
 */
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.Components
{
    public class LivingEntityCompositor : Compositor, ILivingEntityCompositor
    {
        public LivingEntityCompositor(IList<IComponent> components) : base(components)
        {
        }

        public IList<IReleasable> Release()
        {
            return GetComponents<IReleasable>();
        }
    }
}
