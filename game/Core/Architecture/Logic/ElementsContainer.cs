/*
 * Registry behind the project and object containers: elements are added as plain objects and
 * fetched by type, and those that are logic managers for the same container type receive the
 * lifecycle calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElleLia.Core.Architecture.Logic
{
    public interface IElementsContainer
    {
        void AddElement(object p_element);
    }

    /// <summary>
    /// Holds the elements registered in a container and runs their lifecycle hooks in registration order.
    /// </summary>
    public abstract class ElementsContainer<TContainer> : IElementsContainer
    {
        /// <summary>
        /// Kept in insertion order, duplicates included; an element added twice receives each hook
        /// twice.
        /// </summary>
        private readonly List<object> _elements = new List<object>();

        public void AddElement(object p_element)
        {
            _elements.Add(p_element);
        }

        public T GetElement<T>(bool p_required = false) where T : class
        {
            // The first element assignable to T, so a base type or interface matches the earliest
            // such element.
            var element = _elements.OfType<T>().FirstOrDefault();
            if (element == null && p_required)
            {
                throw new InvalidOperationException($"{GetType().Name} holds no element of type {typeof(T).Name}.");
            }

            return element;
        }

        public IEnumerable<T> GetElements<T>() where T : class
        {
            // Lazy: the sequence reads the live list, so adding elements while enumerating it
            // throws.
            return _elements.OfType<T>();
        }

        public void InitializeElements()
        {
            ForEachManager(p_manager => p_manager.InitializeElement());
        }

        public void EnableElements()
        {
            ForEachManager(p_manager => p_manager.EnableElement());
        }

        public void DisableElements()
        {
            ForEachManager(p_manager => p_manager.DisableElement());
        }

        public void DisposeElements()
        {
            ForEachManager(p_manager => p_manager.DisposeElement());
        }

        private void ForEachManager(Action<ILogicManager<TContainer>> p_action)
        {
            // Only ILogicManager of this exact container type are called; the snapshot lets hooks
            // add elements, which miss the current pass.
            foreach (var manager in _elements.OfType<ILogicManager<TContainer>>().ToList())
            {
                p_action(manager);
            }
        }
    }
}
