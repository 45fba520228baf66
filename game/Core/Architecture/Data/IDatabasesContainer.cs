/*
 * Looks up databases by type and database elements by ID.
 */
namespace ElleLia.Core.Architecture.Data
{
    public interface IDatabasesContainer
    {
        T GetElement<T>(bool p_required = false) where T : class;

        T GetDatabaseElement<T>(UintID p_id, bool p_required) where T : DatabaseElementSO;
    }
}
