using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Runtime instance of an item scheme. Items without state of their own carry <see cref="System.Guid.Empty"/>
    /// and share one inventory stack per scheme.
    /// </summary>
    public abstract class Item
    {
        protected Item(UlongID p_id, Guid p_guid, ItemData p_data)
        {
            ID = p_id;
            Guid = p_guid;
            Data = p_data;
        }

        public UlongID ID { get; }

        public Guid Guid { get; }

        public ItemData Data { get; }

        public ItemCategorySO ItemCategory => Data.Category;

        public Sprite Icon => Data.Icon;

        public LocalizedString LocalizedName => Data.LocalizedName;

        public string Name => LocalizedName?.GetLocalizedString() ?? string.Empty;

        public string Description => Data.LocalizedDescription?.GetLocalizedString() ?? string.Empty;

        protected abstract void OnSave(ISaveRegisterController p_register);

        protected abstract void OnLoad(ILoadRegisterController p_register);
    }
}
