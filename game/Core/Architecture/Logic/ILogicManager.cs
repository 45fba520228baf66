namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// An element of a container. The container calls the lifecycle hooks; a manager declares the ones it needs as
    /// public methods, and they stay empty otherwise.
    /// </summary>
    public interface ILogicManager<TContainer>
    {
        TContainer Container { get; }

        void InitializeElement()
        {
        }

        void DisposeElement()
        {
        }

        void EnableElement()
        {
        }

        void DisableElement()
        {
        }
    }
}
