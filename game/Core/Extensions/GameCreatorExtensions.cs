using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using GameCreator.Runtime.Common;

namespace ElleLia.Core.Extensions
{
    public static class GameCreatorExtensions
    {
        /// <summary>
        /// The container of the GameObject the property gives, or null when it gives none or one without a
        /// container.
        /// </summary>
        public static IObjectContainer GetContainer(this PropertyGetGameObject p_property, Args p_args)
        {
            var gameObject = p_property?.Get(p_args);
            if (gameObject == null)
            {
                return null;
            }

            var installer = gameObject.GetComponent<ObjectInstaller>();
            return installer == null ? null : installer.ObjectContainer;
        }
    }
}
