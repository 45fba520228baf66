using System;
using ElleLia.Core.Architecture.Data;
using GameCreator.Runtime.Common;
using GameCreator.Runtime.VisualScripting;
using UnityEngine;

namespace ElleLia.Core.Extensions
{
    /// <summary>
    /// A condition about the container of a character and its <typeparamref name="TManager"/> element (null when
    /// the container has none); false when the character has no container.
    /// </summary>
    [Serializable]
    public abstract class ObjectContainerCondition<TManager> : Condition where TManager : class
    {
        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectSelf.Create();

        protected override bool Run(Args p_args)
        {
            var container = _character.GetContainer(p_args);
            if (container == null)
            {
                return false;
            }

            return Result(p_args, container, container.GetElement<TManager>());
        }

        protected abstract bool Result(Args p_args, IObjectContainer p_container, TManager p_manager);
    }
}
