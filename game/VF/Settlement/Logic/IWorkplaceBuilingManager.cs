/*
 * Workplace contract: a settlers controller, the profession of its settlers, and its transform.
 */
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IWorkplaceBuilingManager : IWorkplaceSettlersControllable
    {
        SettlerProfessionDefinitionSO SettlersProfession { get; }

        Transform Transform { get; }
    }
}
