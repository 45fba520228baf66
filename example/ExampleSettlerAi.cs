using System;
using System.Reflection;
using GameCreator.Runtime.Common;
using GameCreator.Runtime.Variables;
using GameCreator.Runtime.VisualScripting;
using UnityEngine;
using ElleLia.VF.Items.Data;

namespace Example
{
    /// <summary>
    /// The settler's visual scripts as the designer set them up: every instruction and condition acts on the
    /// settler itself (Self), hands the field on through the global variable "Field", counts through "Count" and
    /// flags through variables named after them. Runs them as the visual scripting runtime does.
    /// </summary>
    internal class ExampleSettlerAi
    {
        public readonly GlobalNameVariables Variables = Serialized.Asset<GlobalNameVariables>("Farmshed_Variables");

        private readonly GameObject _settler;

        public ExampleSettlerAi(GameObject p_settler)
        {
            _settler = p_settler;
        }

        public GameObject Field => Variables.Get("Field") as GameObject;

        public T Create<T>(ItemCategorySO p_tool = null) where T : class, new()
        {
            return (T)Create(typeof(T), p_tool);
        }

        public object Create(Type p_type, ItemCategorySO p_tool = null)
        {
            var step = Activator.CreateInstance(p_type);
            for (var type = p_type; type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = Setting(field, p_tool);
                    if (value != null)
                    {
                        field.SetValue(step, value);
                    }
                }
            }

            return step;
        }

        public void Run(Instruction p_instruction)
        {
            p_instruction.Schedule(new Args(_settler)).GetAwaiter().GetResult();
        }

        public bool Check(Condition p_condition)
        {
            return p_condition.Check(new Args(_settler));
        }

        private object Setting(FieldInfo p_field, ItemCategorySO p_tool)
        {
            if (p_field.Name == "_character")
            {
                return GetGameObjectSelf.Create();
            }

            if (p_field.FieldType == typeof(ItemCategorySO))
            {
                return p_tool;
            }

            if (p_field.FieldType == typeof(PropertyGetGameObject))
            {
                return new PropertyGetGameObject(Variable(new GetGameObjectGlobalName(), "Field"));
            }

            if (p_field.FieldType == typeof(PropertySetGameObject))
            {
                return new PropertySetGameObject(Variable(new SetGameObjectGlobalName(), "Field"));
            }

            if (p_field.FieldType == typeof(PropertySetNumber))
            {
                return new PropertySetNumber(Variable(new SetNumberGlobalName(), "Count"));
            }

            return p_field.FieldType == typeof(PropertySetBool) ? new PropertySetBool(Variable(new SetBoolGlobalName(), p_field.Name.TrimStart('_'))) : null;
        }

        private T Variable<T>(T p_source, string p_name) where T : class
        {
            return p_source.With("_variables", Variables).With("_name", p_name);
        }
    }
}
