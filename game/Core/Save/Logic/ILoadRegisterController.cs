using System;
using ElleLia.Core.Save.Data;

namespace ElleLia.Core.Save.Logic
{
    public interface ILoadRegisterController
    {
        SaveRegisterDefinitionSO Definition { get; }

        /// <summary>
        /// The value under the key, or the default of <typeparamref name="T"/> when there is none (logged as an
        /// error when <paramref name="p_required"/>).
        /// </summary>
        T GetValue<T>(uint p_key, bool p_required = false);

        /// <summary>
        /// The callback is called once for every child register, after every saved object has loaded.
        /// </summary>
        void SubscribeRuntimeRegisterLoadCallback(Action<ILoadRegisterController> p_callback);

        void SubscribeRuntimeRegisterLoadCallback(Guid p_registerGuid, Action<ILoadRegisterController> p_callback);

        /// <summary>
        /// The callback runs after every load callback of the load.
        /// </summary>
        void SubscribePostLoadedCallback(Action p_callback);
    }
}
