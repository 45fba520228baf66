// Stand-in for Game Creator's visual scripting (GameCreator.Runtime.*): instructions, conditions, their
// arguments, the GameObject/bool/number properties they read and write, and named global variables.
namespace GameCreator.Runtime.Common
{
    using System;
    using UnityEngine;

    public class Args
    {
        public Args(GameObject p_self)
        {
            Self = p_self;
        }

        public GameObject Self { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TitleAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the title; Game Creator's TitleAttribute keeps it for display in its
        /// editor.
        /// </summary>
        public TitleAttribute(string p_title)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the category; Game Creator's CategoryAttribute keeps it for its editor
        /// menus.
        /// </summary>
        public CategoryAttribute(string p_category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ImageAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the icon type and color; Game Creator's ImageAttribute keeps them for
        /// its editor.
        /// </summary>
        public ImageAttribute(Type p_iconType, ColorTheme.Type p_color)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class VersionAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the three numbers; Game Creator's VersionAttribute keeps them as the
        /// item's version.
        /// </summary>
        public VersionAttribute(int p_x, int p_y, int p_z)
        {
        }
    }

    public class IconVector3
    {
    }

    public static class ColorTheme
    {
        public enum Type
        {
            TextLight,
            Blue,
            Purple
        }
    }

    /// <summary>
    /// Where a property reads its value from.
    /// </summary>
    [Serializable]
    public abstract class GetSource<TValue>
    {
        public abstract TValue Get(Args p_args);
    }

    /// <summary>
    /// Where a property reads and writes its value.
    /// </summary>
    [Serializable]
    public abstract class SetSource<TValue> : GetSource<TValue>
    {
        public abstract void Set(TValue p_value, Args p_args);
    }

    [Serializable]
    public class PropertyGetGameObject
    {
        [SerializeReference] private GetSource<GameObject> _source;

        public PropertyGetGameObject()
        {
        }

        public PropertyGetGameObject(GetSource<GameObject> p_source)
        {
            _source = p_source;
        }

        public GameObject Get(Args p_args)
        {
            return _source?.Get(p_args);
        }

        public override string ToString()
        {
            return _source?.ToString() ?? "(none)";
        }
    }

    /// <summary>
    /// A property an instruction writes its result to, through the source set in the inspector.
    /// </summary>
    [Serializable]
    public abstract class PropertySet<TValue>
    {
        [SerializeReference] private SetSource<TValue> _source;

        protected PropertySet(SetSource<TValue> p_source)
        {
            _source = p_source;
        }

        protected SetSource<TValue> Source => _source;

        public void Set(TValue p_value, Args p_args)
        {
            _source?.Set(p_value, p_args);
        }

        public override string ToString()
        {
            return _source?.ToString() ?? "(none)";
        }
    }

    [Serializable]
    public class PropertySetGameObject : PropertySet<GameObject>
    {
        public PropertySetGameObject() : base(null)
        {
        }

        public PropertySetGameObject(SetSource<GameObject> p_source) : base(p_source)
        {
        }

        public GameObject Get(Args p_args)
        {
            return Source?.Get(p_args);
        }
    }

    [Serializable]
    public class PropertySetBool : PropertySet<bool>
    {
        public PropertySetBool(SetSource<bool> p_source) : base(p_source)
        {
        }
    }

    [Serializable]
    public class PropertySetNumber : PropertySet<double>
    {
        public PropertySetNumber() : base(null)
        {
        }

        public PropertySetNumber(SetSource<double> p_source) : base(p_source)
        {
        }
    }

    [Serializable]
    public class GetGameObjectSelf : GetSource<GameObject>
    {
        public static PropertyGetGameObject Create()
        {
            return new PropertyGetGameObject(new GetGameObjectSelf());
        }

        public override GameObject Get(Args p_args)
        {
            return p_args.Self;
        }

        public override string ToString()
        {
            return "Self";
        }
    }
}

namespace GameCreator.Runtime.Characters
{
    using System;
    using GameCreator.Runtime.Common;
    using UnityEngine;

    /// <summary>
    /// The player character that "Player" properties point at; the host registers it.
    /// </summary>
    public static class ShortcutPlayer
    {
        public static GameObject Instance { get; private set; }

        public static void Change(GameObject p_player)
        {
            Instance = p_player;
        }
    }

    [Serializable]
    public class GetGameObjectPlayer : GetSource<GameObject>
    {
        public static PropertyGetGameObject Create()
        {
            return new PropertyGetGameObject(new GetGameObjectPlayer());
        }

        public override GameObject Get(Args p_args)
        {
            return ShortcutPlayer.Instance;
        }

        public override string ToString()
        {
            return "Player";
        }
    }
}

namespace GameCreator.Runtime.Variables
{
    using System;
    using System.Collections.Generic;
    using GameCreator.Runtime.Common;
    using UnityEngine;

    /// <summary>
    /// A global variables asset: values kept by name for the whole session.
    /// </summary>
    public class GlobalNameVariables : ScriptableObject
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object Get(string p_name)
        {
            lock (_values)
            {
                return _values.TryGetValue(p_name, out object value) ? value : null;
            }
        }

        public void Set(string p_name, object p_value)
        {
            lock (_values)
            {
                _values[p_name] = p_value;
            }
        }
    }

    /// <summary>
    /// A named variable of a global variables asset; with no asset set it reads the default and
    /// writes nothing.
    /// </summary>
    [Serializable]
    public abstract class GlobalNameSource<TValue> : SetSource<TValue>
    {
        [SerializeField] private GlobalNameVariables _variables;
        [SerializeField] private string _name;

        public override TValue Get(Args p_args)
        {
            return _variables != null && _variables.Get(_name) is TValue value ? value : default;
        }

        public override void Set(TValue p_value, Args p_args)
        {
            if (_variables != null)
            {
                _variables.Set(_name, p_value);
            }
        }

        public override string ToString()
        {
            return _name ?? "(none)";
        }
    }

    [Serializable]
    public class SetBoolGlobalName : GlobalNameSource<bool>
    {
        public static PropertySetBool Create => new PropertySetBool(new SetBoolGlobalName());
    }

    [Serializable]
    public class SetNumberGlobalName : GlobalNameSource<double>
    {
    }

    [Serializable]
    public class SetGameObjectGlobalName : GlobalNameSource<GameObject>
    {
    }

    [Serializable]
    public class GetGameObjectGlobalName : GlobalNameSource<GameObject>
    {
    }
}

namespace GameCreator.Runtime.VisualScripting
{
    using System.Threading.Tasks;
    using GameCreator.Runtime.Common;

    public abstract class TPolymorphicItem<TItem>
    {
        public virtual string Title => GetType().Name;
    }

    public abstract class Instruction : TPolymorphicItem<Instruction>
    {
        protected static readonly Task DefaultResult = Task.CompletedTask;

        /// <summary>
        /// Runs the instruction to its end.
        /// </summary>
        public async Task Schedule(Args p_args)
        {
            await Run(p_args);
        }

        protected abstract Task Run(Args p_args);
    }

    public abstract class Condition : TPolymorphicItem<Condition>
    {
        protected virtual string Summary => GetType().Name;

        public bool Check(Args p_args)
        {
            return Run(p_args);
        }

        protected abstract bool Run(Args p_args);
    }
}
