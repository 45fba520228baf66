using System;
using System.Collections.Generic;
using ElleLia.Core.Save.Logic;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// What a scene save holds: one register per saved object, by the object's guid and register ID.
    /// </summary>
    public class SaveData
    {
        private readonly Dictionary<(Guid ObjectGuid, string RegisterID), SaveRegister> _registers = new Dictionary<(Guid ObjectGuid, string RegisterID), SaveRegister>();

        /// <summary>
        /// The register saved for that object, or null.
        /// </summary>
        public SaveRegister GetRegister(Guid p_objectGuid, string p_registerID)
        {
            _registers.TryGetValue((p_objectGuid, p_registerID), out var register);
            return register;
        }

        internal bool TryAdd(Guid p_objectGuid, string p_registerID, SaveRegister p_register)
        {
            return _registers.TryAdd((p_objectGuid, p_registerID), p_register);
        }
    }
}
