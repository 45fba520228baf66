// Stand-in for Unity Localization (UnityEngine.Localization): localized strings read from string tables
// that the host loads into LocalizationSettings.StringDatabase.
namespace UnityEngine.Localization
{
    using System;
    using UnityEngine.Localization.Settings;

    [Serializable]
    public class LocalizedString
    {
        [SerializeField] private string _table;
        [SerializeField] private string _entry;

        public LocalizedString()
        {
        }

        public LocalizedString(string p_table, string p_entry)
        {
            _table = p_table;
            _entry = p_entry;
        }

        public string GetLocalizedString()
        {
            return LocalizationSettings.StringDatabase.GetLocalizedString(_table, _entry);
        }
    }
}

namespace UnityEngine.Localization.Tables
{
    using System.Collections.Generic;

    public class StringTable
    {
        private readonly Dictionary<string, string> _entries = new Dictionary<string, string>();

        public StringTable(string p_tableName)
        {
            TableName = p_tableName;
        }

        public string TableName { get; }

        public void AddEntry(string p_key, string p_value)
        {
            lock (_entries)
            {
                _entries[p_key] = p_value;
            }
        }

        internal bool TryGetEntry(string p_key, out string p_value)
        {
            lock (_entries)
            {
                return _entries.TryGetValue(p_key, out p_value);
            }
        }
    }
}

namespace UnityEngine.Localization.Settings
{
    using System.Collections.Generic;
    using UnityEngine.Localization.Tables;

    public static class LocalizationSettings
    {
        public static LocalizedStringDatabase StringDatabase { get; } = new LocalizedStringDatabase();
    }

    public class LocalizedStringDatabase
    {
        private readonly Dictionary<string, StringTable> _tables = new Dictionary<string, StringTable>();

        /// <summary>
        /// Loads a table, replacing any table already loaded under the same name.
        /// </summary>
        public void AddTable(StringTable p_table)
        {
            lock (_tables)
            {
                _tables[p_table.TableName] = p_table;
            }
        }

        /// <summary>
        /// This stub finds the table by name only and ignores locales, whereas Unity Localization
        /// looks the table up for the selected locale.
        /// </summary>
        public string GetLocalizedString(string p_table, string p_entry)
        {
            StringTable table = null;

            lock (_tables)
            {
                if (p_table != null)
                {
                    _tables.TryGetValue(p_table, out table);
                }
            }

            if (table != null && p_entry != null && table.TryGetEntry(p_entry, out string value))
            {
                return value;
            }

            return $"No translation found for '{p_entry}' in {p_table}";
        }
    }
}
