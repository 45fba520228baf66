/*
 * Holds the state of one agriculture interaction: the instigator's animator (null when it has
 * none, which makes the manager act at once), the tool item that passed the tool check, and the
 * scheme the action applies.
 */
using ElleLia.Core.Animator.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    public class AgricultureInteraction : Interaction.Logic.Interaction
    {
        public IAnimatorObjectManager InstigatorAnimator { get; private set; }
        public Item Item { get; private set; }
        public AgricultureSchemeSO Scheme;

        public AgricultureInteraction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable, Item p_item) : base(p_instigator, p_interactable)
        {
            InstigatorAnimator = p_instigator.Container.GetElement<IAnimatorObjectManager>(false);
            Item = p_item;
        }
    }
}
