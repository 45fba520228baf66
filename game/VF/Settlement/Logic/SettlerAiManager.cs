/*
 * Holds one settler's fixed data: its name, flags, warrior setting and attribute points summed
 * from its starting list. Enabling the element adds the settler to the scene's settlers manager
 * and disabling it removes the settler, which is what keeps it among AliveSettlers only while its
 * object is enabled. A settler can be hired only when it is not a warrior.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// A settler. It is one of the scene's alive settlers while its object is enabled.
    /// </summary>
    public class SettlerAiManager : LogicManager<IObjectContainer>, ISettlerAiManager
    {
        private readonly SettlerBaseInfo _baseInfo;
        private readonly SettlerFlags _flags;
        private readonly bool _isWarrior;
        private readonly SettlerAttributesController _attributes = new SettlerAttributesController();

        public SettlerAiManager(
            IObjectContainer p_container,
            string p_name,
            SettlerFlags p_flags,
            bool p_isWarrior,
            IEnumerable<SettlerAttributePoints> p_startingAttributes
        ) : base(p_container)
        {
            _baseInfo = new SettlerBaseInfo(p_name);
            _flags = p_flags;
            _isWarrior = p_isWarrior;

            // A null list counts as empty. Entries for the same attribute add up, so entries of 2
            // and 3 give 5 points; the controller skips entries without an attribute.
            foreach (var attributePoints in p_startingAttributes ?? Array.Empty<SettlerAttributePoints>())
            {
                _attributes.AddAttributePoint(attributePoints.Attribute, attributePoints.Points);
            }
        }

        public SettlerBaseInfo BaseInfo => _baseInfo;

        public SettlerFlags Flags => _flags;

        public SettlerAttributesController Attributes => _attributes;

        public bool CanBeHired()
        {
            return !IsWarrior();
        }

        public bool IsWarrior()
        {
            return _isWarrior;
        }

        public void EnableElement()
        {
            // The null-conditional skips registration when the scene gives no settlers manager.
            // Registering twice still leaves one entry.
            Container.Scene.GetElement<ISettlersSceneManager>()?.RegisterSettler(this);
        }

        public void DisableElement()
        {
            Container.Scene.GetElement<ISettlersSceneManager>()?.UnregisterSettler(this);
        }
    }
}
