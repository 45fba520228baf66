/*
 * Creates the scene's panel controllers once, from their references, and runs their start and
 * dispose hooks as a pair. CreatePanels has a guard flag, so InitializeElement, StartPanels and
 * GetPanel can each call it in any order and panels are built only once. A second flag makes
 * OnStart and OnDispose alternate. Tooltips are built in the constructor, keyed by their
 * GameObject name, and the same dictionary is handed to every panel.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Controllers;
using ElleLia.Core.UI.Data;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// The scene's panels. Each panel is created (hidden) from the scheme named by its PanelReferences when the
    /// scene starts; StartPanels runs their OnStart once the scene's objects, the player among them, exist.
    /// </summary>
    public class UiSceneManager : LogicManager<ISceneContainer>, IUiSceneManager
    {
        /// <summary>
        /// Never null: a null argument becomes an empty array, so CreatePanels then creates no
        /// panels.
        /// </summary>
        private readonly PanelReferences[] _panelReferences;
        private readonly Dictionary<string, TooltipController> _tooltips = new Dictionary<string, TooltipController>();
        private readonly List<PanelController> _panels = new List<PanelController>();

        private bool _panelsCreated;
        private bool _panelsStarted;

        public UiSceneManager(ISceneContainer p_scene, PanelReferences[] p_panelReferences,
            TooltipReferences[] p_tooltipReferences = null) : base(p_scene)
        {
            _panelReferences = p_panelReferences ?? new PanelReferences[0];
            foreach (TooltipReferences tooltipReferences in p_tooltipReferences ?? new TooltipReferences[0])
            {
                // Keyed by GameObject name, so if two tooltips share a name only the later one is
                // kept.
                _tooltips[tooltipReferences.gameObject.name] = new TooltipController(tooltipReferences);
            }
        }

        public IReadOnlyDictionary<string, TooltipController> Tooltips => _tooltips;

        public void InitializeElement()
        {
            CreatePanels();
        }

        public void DisposeElement()
        {
            // Only started panels are disposed, so a panel never gets OnDispose without OnStart.
            // Clearing the flag afterwards lets StartPanels start them again.
            if (!_panelsStarted)
            {
                return;
            }

            foreach (PanelController panel in _panels)
            {
                panel.OnDispose();
            }

            _panelsStarted = false;
        }

        public void StartPanels()
        {
            // Creates the panels first, in case StartPanels runs before InitializeElement.
            CreatePanels();
            if (_panelsStarted)
            {
                return;
            }

            _panelsStarted = true;
            foreach (PanelController panel in _panels)
            {
                panel.OnStart();
            }
        }

        public T GetPanel<T>() where T : PanelController
        {
            CreatePanels();
            // Returns the first panel of type T or a subclass, in creation order, or null when
            // there is none.
            return _panels.OfType<T>().FirstOrDefault();
        }

        private void CreatePanels()
        {
            if (_panelsCreated)
            {
                return;
            }

            _panelsCreated = true;
            foreach (PanelReferences panelReferences in _panelReferences)
            {
                // The panel's GameObject is deactivated before its controller exists, so every
                // panel starts hidden.
                panelReferences.PanelTransform.gameObject.SetActive(false);
                var baseData = new PanelControllerBaseData(Container, panelReferences, _tooltips);
                _panels.Add(panelReferences.Scheme.CreatePanelController(ref baseData));
            }
        }
    }
}
