/*
 * Declares an interactable plate manager with plate data, enable and disable calls, and a farmshed
 * lookup. Handlers of OnGetFarmshed return the farmshed manager.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Agriculture.Data;
using System;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IAgriculturePlateObjectManager : IInteractableObjectManager
    {
        AgriculturePlateObjectData Data { get; }

        /// <summary>
        /// This is a Func event, so a handler must return a value. If several handlers are
        /// attached, invoking the event yields only the last handler's result.
        /// </summary>
        event Func<IFarmshedObjectManager> OnGetFarmshed;

        void Enable();
        void Disable();
        IFarmshedObjectManager GetFarmshed();
    }
}
