/*
 * Base class for each stage of a field plot's growth cycle. It ties a stage definition to its plot
 * object, decal projector and scene audio manager, and runs subclasses through hook methods.
 * Enable stores the scheme, resolves the stage config and shows the object, while Disable hides it
 * and clears per-stage state. Tick passes time on unless ticking is turned off, and Interact
 * charges tool durability before handing off. Execute runs the stage hook and then raises
 * OnExecuted for listeners such as quest nodes. Save and Load store the tick flag under key 0 and
 * reject registers whose GUID belongs to another stage type.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Audio.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Save.Logic;
using JetBrains.Annotations;
using System;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace ElleLia.VF.Agriculture.Logic
{
    internal abstract class AgricultureStageController : IAgricultureStageController
    {
        /// <summary>
        /// Raised after OnExecute with the controller, the interactor and a result flag that
        /// defaults to true.
        /// </summary>
        public event Action<IAgricultureStageController, IObjectContainer, bool> OnExecuted;

        //References
        public AgricultureStageDefinitionSO Definition { get; private set; }
        public AgricultureStageReferences References { get; private set; }
        protected ISceneContainer SceneContainer;

        /// <summary>
        /// Stage config for the current scheme; it is cleared on Disable so the next Enable
        /// resolves it again.
        /// </summary>
        public AgricultureStageConfigSO Config { get; internal set; }
        protected AgricultureSceneConfigSO SceneConfig;
        protected AgricultureSchemeSO Scheme;

        protected DecalProjector DecalProjector;
        /// <summary>
        /// Material the projector had at construction, used later to put back the plot's default
        /// look.
        /// </summary>
        protected Material DefaultDecalMaterial;
        protected GameObject GameObject;
        protected ISceneAudioManager AudioManager;

        [CanBeNull]
        public abstract Material DecalMaterial { get; }
        public virtual string ActionKey { get; private set; } = "use";

        /// <summary>
        /// When true, Tick skips OnTick; it is reset on Disable and kept across saves by Save and
        /// Load.
        /// </summary>
        public bool DisableTick { get; internal set; }

        public abstract string SaveRegisterID { get; }

        public AgricultureStageController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_sceneConfig, AgricultureStageReferences p_references)
        {
            SceneContainer = p_sceneContainer;
            SceneConfig = p_sceneConfig;

            DecalProjector = p_references.DecalProjector;
            GameObject = p_references.GameObject;

            Definition = p_references.Stage;
            References = p_references;

            AudioManager = p_sceneContainer.GetElement<ISceneAudioManager>(true);

            // Read at construction, before any stage has changed the projector's material.
            DefaultDecalMaterial = DecalProjector.material;
        }

        public void Destroy()
        {
            OnDestoyed();
        }

        public void Enable(AgricultureSchemeSO p_scheme)
        {
            Scheme = p_scheme;

            // A config set from outside before Enable is kept; otherwise it comes from the scheme,
            // and it stays null when the scheme is null.
            Config ??= Scheme?.GetStageConfig(Definition);

            GameObject.SetActive(true);
            OnEnable();
        }

        public void Disable()
        {
            GameObject.SetActive(false);
            // The object is hidden before the hook runs; then the tick flag and config are reset
            // so a later Enable starts fresh.
            OnDisable();

            DisableTick = false;
            Config = null;
        }

        public void Tick(float p_minutes, float p_growMultiplier)
        {
            if (DisableTick)
            {
                return;
            }

            OnTick(p_minutes, p_growMultiplier);
        }

        public void Interact(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
        {
            // Durability is charged only when a tool was used and this stage names a tool
            // category.
            if (p_usedToolItem != null && Definition.ToolCategory != null)
            {
                p_usedToolItem.TakeDurability(Definition.ToolDurabilityReduction);
            }

            OnInteract(p_objectContainer, p_scheme, p_usedToolItem);
        }

        public void Execute(IObjectContainer p_objectContainer, bool p_result = true)
        {
            // The hook runs first, so listeners see the stage's state after OnExecute.
            OnExecute();
            OnExecuted?.Invoke(this, p_objectContainer, p_result);
        }

        public virtual bool CanInteract(IObjectContainer p_objectContainer)
        {
            return true;
        }

        public virtual bool CanInteract(FarmshedOrderController p_orderController)
        {
            return true;
        }

        public virtual bool CanDisable()
        {
            return true;
        }

        public virtual float GetGrowMultiplier()
        {
            return 1;
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnTick(float p_minutes, float p_growMultiplier)
        {
        }

        protected virtual void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
        {
        }

        protected virtual void OnExecute()
        {
        }

        protected virtual void OnDestoyed()
        {
        }

        protected void CreateChild(GameObject p_childPrefab)
        {
            if (p_childPrefab == null)
            {
                return;
            }

            var child = UnityEngine.Object.Instantiate(p_childPrefab, GameObject.transform);
            // The child is placed at the parent's origin with no rotation.
            child.transform.SetLocalPositionAndRotation(Vector3.zero, Quaternion.identity);
        }

        protected void DestroyChild()
        {
            // Only the first child is destroyed; CreateChild adds one child per call.
            if (GameObject.transform.childCount <= 0)
            {
                return;
            }

            UnityEngine.Object.Destroy(GameObject.transform.GetChild(0).gameObject);
        }

        public virtual void Save(ISaveRegisterController p_register)
        {
            p_register.SetValue(0u, DisableTick);
        }

        public virtual bool Load(ILoadRegisterController p_register, bool p_currentController)
        {
            var projectManager = SceneContainer.Project.GetElement<ISaveProjectManager>(true);
            // The register's definition is mapped to a GUID and compared with this stage's
            // SaveRegisterID, so a register written by another stage type makes Load return false.
            var guid = projectManager.SaveElementsDatabase.RegisterToGuid[p_register.Definition];
            if (guid.ToString() != SaveRegisterID)
            {
                return false;
            }

            DisableTick = p_register.GetValue<bool>(0u);

            return true;
        }
    }
}
