/*
 * Project contract for fetching a localized string by table name and key.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Localization.Logic
{
    public interface ILocalizationProjectManager : ILogicManager<IProjectContainer>
    {
        string GetLocalizedText(string p_table, string p_key);
    }
}
