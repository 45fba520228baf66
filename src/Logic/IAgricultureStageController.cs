/*
 * Declares one agriculture stage of a field. A scheme enables the stage, and it can be disabled
 * and ticked with a grow multiplier. It checks interactions from object containers or farmshed
 * orders and handles them. Execute raises OnExecuted with the controller, the container and the
 * success flag.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using System;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IAgricultureStageController
    {
        AgricultureStageDefinitionSO Definition { get; }
        AgricultureStageReferences References { get; }
        string ActionKey { get; }

        event Action<IAgricultureStageController, IObjectContainer, bool> OnExecuted;

        void Enable(AgricultureSchemeSO p_scheme);
        void Disable();
        /// <summary>
        /// Leaving out the success flag counts the execution as successful.
        /// </summary>
        void Execute(IObjectContainer p_objectContainer, bool p_success = true);
        /// <summary>
        /// Takes both a time step and a grow multiplier, so growth speed is supplied by the caller
        /// on each tick.
        /// </summary>
        void Tick(float p_dt, float p_growMultiplier);
        void Interact(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem);
        bool CanInteract(IObjectContainer p_objectContainer);
        bool CanInteract(FarmshedOrderController p_orderController);
        bool CanDisable();
        float GetGrowMultiplier();
    }
}
