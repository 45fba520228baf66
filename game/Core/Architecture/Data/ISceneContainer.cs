/*
 * Scene-level container: its project, type-based element lookup, and ResolveFromZenject
 * resolution.
 */
namespace ElleLia.Core.Architecture.Data
{
    public interface ISceneContainer
    {
        IProjectContainer Project { get; }

        T GetElement<T>(bool p_required = false) where T : class;

        T ResolveFromZenject<T>();
    }
}
