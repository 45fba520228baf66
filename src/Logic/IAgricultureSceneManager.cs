/*
 * Declares the scene-level agriculture manager. It keeps the list of field managers, advances them
 * by a number of minutes and summarizes them for one agriculture scheme or for all of them. Grow
 * multipliers are registered under a publisher object, so each source later removes only its own
 * multiplier. General and player multipliers are kept in separate sets.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Agriculture.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IAgricultureSceneManager : ILogicManager<ISceneContainer>
    {
        AgricultureSceneConfigSO Config { get; }
        List<AgricultureInteractableManager> Fields { get; }

        void AddField(AgricultureInteractableManager p_fieldManager);
        void RemoveField(AgricultureInteractableManager p_fieldManager);
        /// <summary>
        /// The argument is measured in minutes.
        /// </summary>
        void TickFields(float p_minutes);
        FieldsInformation GetFieldsInformation(AgricultureSchemeSO p_agricultureScheme);
        FieldsInformation GetFieldsInformation();
        void AddGrowMultiplier(object p_publisher, float p_multiplier);
        void RemoveGrowMultiplier(object p_publisher);
        void AddPlayerGrowMultiplier(object p_publisher, float p_multiplier);
        void RemovePlayerGrowMultiplier(object p_publisher);
    }
}
