/*
 * Stateless project manager that forwards each lookup to the Unity Localization string database.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine.Localization.Settings;

namespace ElleLia.Core.Localization.Logic
{
    /// <summary>
    /// Reads the same string tables as <see cref="UnityEngine.Localization.LocalizedString"/>.
    /// </summary>
    public class LocalizationProjectManager : LogicManager<IProjectContainer>, ILocalizationProjectManager
    {
        public LocalizationProjectManager(IProjectContainer p_container) : base(p_container)
        {
        }

        public string GetLocalizedText(string p_table, string p_key)
        {
            // Each call goes to the shared StringDatabase, which resolves the table and key for
            // the currently selected locale.
            return LocalizationSettings.StringDatabase.GetLocalizedString(p_table, p_key);
        }
    }
}
