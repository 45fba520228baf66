/*
 * Builds a settler manager for this object's container from the inspector-set name, flags, warrior
 * setting and starting attribute points; a null starting list gives a settler without points.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    public class SettlerAiInstaller : ObjectContainerInstaller
    {
        [SerializeField] private string _name;
        [SerializeField] private SettlerFlags _flags;
        [SerializeField] private bool _isWarrior;
        [SerializeField] private SettlerAttributePoints[] _startingAttributes;

        public override void Install()
        {
            new SettlerAiManager(Container, _name, _flags, _isWarrior, _startingAttributes);
        }
    }
}
