/*
 * Condition that is true when the workplace AI manager's current workplace is a farmshed.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Extensions;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Common;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Is Working In Farmshed")]
    [Category("EVVOVO/Farmshed/Is Working In Farmshed")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class ConditionIsWorkingInFarmshed : ObjectContainerCondition<IWorkplaceAiManager>
    {
        protected override string Summary => $"{_character} working in Farmshed";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {
            // Any other workplace type, or no workplace at all, makes the type test false.
            return p_manager.Workplace is FarmshedObjectManager;
        }
    }
}
