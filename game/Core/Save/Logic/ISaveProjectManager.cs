using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Data;

namespace ElleLia.Core.Save.Logic
{
    public interface ISaveProjectManager : ILogicManager<IProjectContainer>
    {
        SaveElementsDatabaseSO SaveElementsDatabase { get; }

        /// <summary>
        /// Saves something that is not a scene object (a quest node, an achievement) into a new register:
        /// <paramref name="p_save"/>, then the save callbacks of its child registers.
        /// </summary>
        SaveRegister SaveToRegister(string p_registerID, Action<ISaveRegisterController> p_save);

        /// <summary>
        /// Loads from a register made by <see cref="SaveToRegister"/>: <paramref name="p_load"/>, then the load
        /// callbacks, then the post-loaded callbacks.
        /// </summary>
        void LoadFromRegister(SaveRegister p_register, Action<ILoadRegisterController> p_load);
    }
}
