/*
 * Project save contract exposing the database that maps register definitions to guids.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Data;

namespace ElleLia.Core.Save.Logic
{
    public interface ISaveProjectManager : ILogicManager<IProjectContainer>
    {
        SaveElementsDatabaseSO SaveElementsDatabase { get; }
    }
}
