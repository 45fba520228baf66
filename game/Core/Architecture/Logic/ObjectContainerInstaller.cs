/*
 * Base for per-object installers; Container is fetched from a sibling ObjectInstaller on every
 * access, so one must exist.
 */
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    public abstract class ObjectContainerInstaller : MonoBehaviour
    {
        protected IObjectContainer Container => GetComponent<ObjectInstaller>().ObjectContainer;

        public abstract void Install();
    }
}
