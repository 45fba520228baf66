/*
 * Pairs an item scheme with an amount; the inventory adds it as a shared, guid-less stack.
 */
using System;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    [Serializable]
    public class ItemReference
    {
        [SerializeField] private ItemSchemeSO _itemScheme;
        /// <summary>
        /// The inspector keeps it non-negative; an amount of 0 makes the inventory's add return
        /// false.
        /// </summary>
        [SerializeField, Min(0)] private int _amount = 1;

        public ItemSchemeSO ItemScheme => _itemScheme;

        public int GetAmount()
        {
            return _amount;
        }
    }
}
