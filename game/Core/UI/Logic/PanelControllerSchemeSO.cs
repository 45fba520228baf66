/*
 * Asset that builds a panel controller from the shared base data, passed by ref to avoid copying.
 */
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    public abstract class PanelControllerSchemeSO : ScriptableObject
    {
        public abstract PanelController CreatePanelController(ref PanelControllerBaseData p_baseData);
    }
}
