using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Presentation
{
    /// <summary>
    /// One missing-tool row of a workplace board; reports the pointer entering (true) and leaving (false).
    /// </summary>
    public class WorkplaceBoardMissingToolReferences : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private Image _icon;

        public event Action<bool> OnPointerChangeAction;

        public Image Icon => _icon;

        public void OnPointerEnter(PointerEventData p_eventData)
        {
            OnPointerChangeAction?.Invoke(true);
        }

        public void OnPointerExit(PointerEventData p_eventData)
        {
            OnPointerChangeAction?.Invoke(false);
        }
    }
}
