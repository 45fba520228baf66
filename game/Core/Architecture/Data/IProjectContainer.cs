/*
 * Project-level container: the player object, databases, and type-based element lookup.
 */
namespace ElleLia.Core.Architecture.Data
{
    public interface IProjectContainer
    {
        IObjectContainer Player { get; }

        IDatabasesContainer Databases { get; }

        T GetElement<T>(bool p_required = false) where T : class;
    }
}
