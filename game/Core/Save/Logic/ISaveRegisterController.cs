using System;

namespace ElleLia.Core.Save.Logic
{
    public interface ISaveRegisterController
    {
        /// <summary>
        /// Stores the value under the key; with <paramref name="p_copy"/> an array is stored as a copy.
        /// </summary>
        void SetValue<T>(uint p_key, T p_value, bool p_copy = false);

        void RemoveAllRuntimeElements();

        /// <summary>
        /// Adds a child register of the kind listed under <paramref name="p_registerID"/> in the save database and
        /// returns its guid.
        /// </summary>
        Guid CreateRuntimeRegister(string p_registerID);

        /// <summary>
        /// The callback fills the child register after the owner of this register has saved into it.
        /// </summary>
        void SubscribeRuntimeRegisterSaveCallback(Guid p_registerGuid, Action<ISaveRegisterController> p_callback);
    }
}
