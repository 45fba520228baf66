/*
 * Saves and loads a scene by walking its objects and finding each savable object manager that
 * allows saving. Each manager gets its own register, keyed by the object's guid and the manager's
 * register id. Saving fills a fresh register per manager and runs its save callbacks at once.
 * Loading binds each found register to the save elements database and lets its manager read it.
 * Only after that does it run load callbacks for all registers, then post-loaded callbacks for
 * all. The single-register helpers repeat those steps for one register.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using UnityEngine;

namespace ElleLia.VF.Save.Logic
{
    public class SaveProjectManager : LogicManager<IProjectContainer>, ISaveProjectManager
    {
        public SaveProjectManager(IProjectContainer p_container, SaveElementsDatabaseSO p_saveElementsDatabase) : base(p_container)
        {
            SaveElementsDatabase = p_saveElementsDatabase;
        }

        public SaveElementsDatabaseSO SaveElementsDatabase { get; }

        public SaveData Save(ISceneContainer p_scene)
        {
            var data = new SaveData();

            foreach (var (container, savable) in GetSavables(p_scene))
            {
                var register = SaveToRegister(savable.SaveRegisterID, savable.Save);
                // The pair of object guid and register id must be unique; a duplicate is logged
                // and dropped, so the first object in scene order wins.
                if (!data.TryAdd(container.Guid, savable.SaveRegisterID, register))
                {
                    Debug.LogError($"Object \"{container.GameObject.name}\" shares guid {container.Guid} with another object saving \"{savable.SaveRegisterID}\"; only the first is saved.");
                }
            }

            return data;
        }

        /// <summary>
        /// Objects of the scene that have no register in <paramref name="p_data"/> are left as they are.
        /// </summary>
        public void Load(ISceneContainer p_scene, SaveData p_data)
        {
            var loadedRegisters = new List<SaveRegister>();

            foreach (var (container, savable) in GetSavables(p_scene))
            {
                var register = p_data.GetRegister(container.Guid, savable.SaveRegisterID);
                if (register == null)
                {
                    continue;
                }

                // Binding comes before the manager reads the register; LoadFromRegister keeps the
                // same order.
                register.Bind(SaveElementsDatabase);
                savable.Load(register);
                loadedRegisters.Add(register);
            }

            // Load callbacks wait until every register has been read, and post-loaded callbacks
            // wait until every load callback has run, so a callback can rely on all other objects'
            // data already being loaded.
            foreach (var register in loadedRegisters)
            {
                register.RunLoadCallbacks();
            }

            foreach (var register in loadedRegisters)
            {
                register.RunPostLoadedCallbacks();
            }
        }

        public SaveRegister SaveToRegister(string p_registerID, Action<ISaveRegisterController> p_save)
        {
            // The definition is looked up by register id before the manager writes anything.
            var register = new SaveRegister(SaveElementsDatabase, SaveElementsDatabase.GetDefinition(p_registerID));
            p_save(register);
            register.RunSaveCallbacks();
            return register;
        }

        public void LoadFromRegister(SaveRegister p_register, Action<ILoadRegisterController> p_load)
        {
            p_register.Bind(SaveElementsDatabase);
            p_load(p_register);
            p_register.RunLoadCallbacks();
            p_register.RunPostLoadedCallbacks();
        }

        private static IEnumerable<(ObjectContainer Container, ISavableObjectManager Savable)> GetSavables(ISceneContainer p_scene)
        {
            // Other ISceneContainer types throw, because the object list is read from
            // SceneContainer.
            if (p_scene is not SceneContainer scene)
            {
                throw new ArgumentException($"Only a {nameof(SceneContainer)} can be saved or loaded.", nameof(p_scene));
            }

            var savables = new List<(ObjectContainer Container, ISavableObjectManager Savable)>();
            foreach (var container in scene.Objects)
            {
                // An object with several savable managers yields one entry per manager, each saved
                // under its own register id.
                foreach (var savable in container.GetElements<ISavableObjectManager>())
                {
                    if (savable.CanSaveObject)
                    {
                        savables.Add((container, savable));
                    }
                }
            }

            return savables;
        }
    }
}
