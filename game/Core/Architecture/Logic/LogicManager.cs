/*
 * Base for managers: stores the container and registers itself there when the container is an
 * IElementsContainer.
 */
namespace ElleLia.Core.Architecture.Logic
{
    public abstract class LogicManager<TContainer> : ILogicManager<TContainer>
    {
        protected LogicManager(TContainer p_container)
        {
            Container = p_container;
            (p_container as IElementsContainer)?.AddElement(this);
        }

        public TContainer Container { get; }
    }
}
