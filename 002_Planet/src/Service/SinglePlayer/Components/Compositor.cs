/*
 * Holds components by their concrete runtime type, filled once from the constructor list.
 * GetComponent looks up the exact type asked for, while GetComponents scans every entry for
 * anything assignable to the requested type.
 */
using System;
using System.Collections.Generic;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.Components
{
    public abstract class Compositor : ICompositor
    {
        private readonly Dictionary<Type, IComponent> _cache = new Dictionary<Type, IComponent>();

        protected Compositor(IList<IComponent> components)
        {
            foreach (var component in components)
            {
                AddComponent(component);
            }
        }

        public virtual T GetComponent<T>()
        {
            var type = typeof(T);
            var component = default(T);
            // An interface or base type never matches here, since keys are concrete types; that
            // case logs an error and returns default.
            if (_cache.ContainsKey(type))
            {
                component = (T) _cache[type];
            }
            else
            {
                SLogger.LogError("Try to get component: " + typeof(T));
            }

            return component;
        }

        protected List<T> GetComponents<T>()
        {
            var components = new List<T>();
            foreach (var iComponent in _cache.Values)
            {
                if (iComponent is T)
                {
                    components.Add((T)iComponent);
                }
            }

            return components;
        }

        private void AddComponent<T>(T component) where T : IComponent
        {
            // Dictionary.Add throws on a second component of the same concrete type, so each type
            // may appear only once.
            _cache.Add(component.GetType(), component);
        }
    }
}
