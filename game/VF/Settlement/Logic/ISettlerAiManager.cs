/*
 * Contract for a settler's AI: its base info, state flags and attributes, plus checks for whether
 * it can be hired and whether it is a warrior.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    public interface ISettlerAiManager : ILogicManager<IObjectContainer>
    {
        SettlerBaseInfo BaseInfo { get; }

        SettlerFlags Flags { get; }

        SettlerAttributesController Attributes { get; }

        bool CanBeHired();

        bool IsWarrior();
    }
}
