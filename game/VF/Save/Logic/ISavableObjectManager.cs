using ElleLia.Core.Save.Logic;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// An element of an object container that the save keeps, in one register per object.
    /// </summary>
    public interface ISavableObjectManager
    {
        string SaveRegisterID { get; }

        bool CanSaveObject { get; }

        void Save(ISaveRegisterController p_register);

        void Load(ILoadRegisterController p_register);
    }
}
