using System;
using System.Linq;
using System.Reflection;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Presentation;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.Settlement.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The UI prefabs the scene loads, with blank art: the farm board, the interaction prompt, the construction
    /// radial menu and the text tooltip. Every serialized component reference of the module's and the game's UI
    /// scripts gets a child object of its own, named after the field.
    /// </summary>
    internal static class ExampleUi
    {
        public static PanelReferences[] Panels(ExampleAssets p_assets)
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;

            var board = Panel(canvas, "Farm_Board", p_assets.BoardScheme);
            board.With("_panelElements", new[]
            {
                Element(board.transform, "Board_Frame"),
                Element(board.transform, "Header", ("Management_Label", typeof(TextMeshProUGUI)), ("Building_Tab", typeof(CanvasGroup)),
                    ("Farmshed_Tab", typeof(CanvasGroup)), ("Building_Tab_Button", typeof(AgricultureBoardTabButtonController)),
                    ("Farmshed_Tab_Button", typeof(AgricultureBoardTabButtonController)), ("Work_Efficiency", typeof(TextMeshProUGUI))),
                List<FarmshedProductionItemUIController>(board.transform, "Production"),
                Element(board.transform, "Workers_Navigation", ("Up_Navigation_Arrow", typeof(Button)),
                    ("Down_Navigation_Arrow", typeof(Button)), ("Workers_Scrollbar", typeof(Scrollbar))),
                List<AgricultureUISummaryListItem>(board.transform, "Summary"),
                List<FarmshedWarehouseItemUIController>(board.transform, "Warehouse"),
                WorkerList(board.transform, "Unemployed_Workers", p_assets),
                WorkerList(board.transform, "Employed_Elsewhere_Workers", p_assets),
                WorkerList(board.transform, "Employed_Here_Workers", p_assets, ("Amount", typeof(TextMeshProUGUI))),
                List<ConstructionUpgradeUiController>(board.transform, "Upgrades", ("Empty_List_Text", typeof(TextMeshProUGUI))),
                List<WorkplaceBoardMissingToolReferences>(board.transform, "Missing_Tools")
            });

            var prompt = Panel(canvas, "Interaction_Prompt", p_assets.PromptScheme);
            prompt.With("_panelElements", new[]
            {
                Element(prompt.transform, "Field_Prompt",
                    ("Result_Item", typeof(HorizontalLayoutGroup)), ("Result_Item_Icon", typeof(Image)),
                    ("Interaction_Name", typeof(TextMeshProUGUI)), ("Interaction_Tool_Name", typeof(TextMeshProUGUI)),
                    ("Interaction_Requirement", typeof(HorizontalLayoutGroup)), ("Interaction_Requirement_Text", typeof(TextMeshProUGUI)),
                    ("Required_Tool", typeof(Image)), ("Interaction_Action", typeof(HorizontalLayoutGroup)),
                    ("Interaction_Action_Bind", typeof(TextMeshProUGUI)), ("Interaction_Action_Text", typeof(TextMeshProUGUI)),
                    ("Nested_Interaction_Action", typeof(HorizontalLayoutGroup)), ("Nested_Interaction_Action_Bind", typeof(TextMeshProUGUI)),
                    ("Nested_Interaction_Action_Text", typeof(TextMeshProUGUI)), ("Needed_Item", typeof(HorizontalLayoutGroup)),
                    ("NeededItem_Select_Info", typeof(TextMeshProUGUI)), ("Needed_Item_Icon", typeof(Image)),
                    ("Needed_Item_Name", typeof(TextMeshProUGUI)), ("Needed_Item_Label", typeof(TextMeshProUGUI)),
                    ("Empty_Needed_Item_Content", typeof(HorizontalLayoutGroup)), ("Needed_Item_Content", typeof(VerticalLayoutGroup)),
                    ("Needed_Item_Input", typeof(TextMeshProUGUI)), ("Fertilizer_Icon", typeof(Image)), ("Seeds_Icon", typeof(Image))),
                Element(prompt.transform, "Plate_Prompt", ("Object Name", typeof(TextMeshProUGUI)), ("Input Text", typeof(TextMeshProUGUI)),
                    ("Action Text", typeof(TextMeshProUGUI)))
            });

            var menu = Panel(canvas, "Construction_Menu", p_assets.ConstructionMenuScheme);
            var elements = List<Button>(menu.transform, "Elements");
            var row = elements.GetComponentInChildren<Button>(true).transform;
            Make(typeof(Image), "Icon", row);
            Make(typeof(TextMeshProUGUI), "Label", row);
            menu.With("_panelElements", new[] { elements });

            return new[] { board, prompt, menu };
        }

        public static TooltipReferences[] Tooltips()
        {
            var tooltip = Child("Text (Tooltip)", null).AddComponent<TooltipReferences>();
            return new[] { tooltip.With("_texts", new[] { Reference("Text", Child("Text", tooltip.transform).AddComponent<TextMeshProUGUI>()) }) };
        }

        private static PanelReferences Panel(Transform p_canvas, string p_name, PanelControllerSchemeSO p_scheme)
        {
            return Child(p_name, p_canvas).AddComponent<PanelReferences>().With("_scheme", p_scheme);
        }

        private static UiElement Element(Transform p_parent, string p_name, params (string Name, Type Type)[] p_references)
        {
            var element = Child(p_name, p_parent).AddComponent<UiElement>();
            return element.With("_references", p_references
                .Select(p_reference => Reference(p_reference.Name, (UnityEngine.Object)Make(p_reference.Type, p_reference.Name, element.transform)))
                .ToArray());
        }

        private static UiElement List<TRow>(Transform p_parent, string p_name, params (string Name, Type Type)[] p_references) where TRow : Component
        {
            var list = Element(p_parent, p_name, p_references);
            var template = Child("Row", list.transform);
            template.SetActive(false);
            Fill(template.AddComponent<TRow>(), template.transform);
            return list.With("_runtimeElementTemplate", template.AddComponent<UiElement>());
        }

        private static UiElement WorkerList(Transform p_parent, string p_name, ExampleAssets p_assets, params (string Name, Type Type)[] p_references)
        {
            var list = List<WorkerBoardSettlerReferences>(p_parent, p_name,
                p_references.Append(("List_Controller", typeof(WorkerBoardListUIController))).ToArray());
            list.GetReference<WorkerBoardListUIController>("List_Controller")
                .With("_sortAttributeOrder", new System.Collections.Generic.List<ElleLia.VF.Settlement.Data.SettlerAttributeDefinitionSO> { p_assets.Farming });
            return list;
        }

        private static UiReference Reference(string p_name, UnityEngine.Object p_reference)
        {
            return Serialized.New<UiReference>().With("_name", p_name).With("_reference", p_reference);
        }

        private static GameObject Child(string p_name, Transform p_parent)
        {
            var child = new GameObject(p_name, typeof(RectTransform));
            child.transform.SetParent(p_parent);
            return child;
        }

        private static void Fill(object p_target, Transform p_parent)
        {
            for (var type = p_target.GetType(); type != typeof(object) && type.Assembly != typeof(MonoBehaviour).Assembly && type != typeof(UiElement); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .Where(p_field => p_field.IsDefined(typeof(SerializeField))))
                {
                    var value = Make(field.FieldType, field.Name.TrimStart('_'), p_parent);
                    if (value != null)
                    {
                        field.SetValue(p_target, value);
                    }
                }
            }
        }

        private static object Make(Type p_type, string p_name, Transform p_parent)
        {
            if (p_type == typeof(GameObject))
            {
                return Child(p_name, p_parent);
            }

            if (typeof(Component).IsAssignableFrom(p_type))
            {
                var child = Child(p_name, p_parent);
                var component = p_type == typeof(RectTransform) || p_type == typeof(Transform) ? child.transform : child.AddComponent(p_type);
                Fill(component, child.transform);
                return component;
            }

            if (p_type.IsArray && Make(p_type.GetElementType(), p_name, p_parent) is { } element)
            {
                var array = Array.CreateInstance(p_type.GetElementType(), 1);
                array.SetValue(element, 0);
                return array;
            }

            if (!p_type.IsDefined(typeof(SerializableAttribute)) || p_type.Namespace?.StartsWith("ElleLia") != true)
            {
                return null;
            }

            var instance = Activator.CreateInstance(p_type, true);
            Fill(instance, p_parent);
            return instance;
        }
    }
}
