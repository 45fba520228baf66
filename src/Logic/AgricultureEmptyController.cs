/*
 * Handles the plot stage with nothing in it: it has no decal material and, once enabled, executes
 * at once with no acting container instead of waiting for an interaction.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Agriculture.Data;

namespace ElleLia.VF.Agriculture.Logic
{
	internal class AgricultureEmptyController : AgricultureStageController
	{
		public override string ActionKey => "agriculture_empty";

		public override string SaveRegisterID => "b6bf74d4-c682-45da-8453-7cec2f5f4e4f";

		public override UnityEngine.Material DecalMaterial => null;

		public AgricultureEmptyController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_sceneConfig, AgricultureStageReferences p_references) : base(p_sceneContainer, p_sceneConfig, p_references)
		{
		}

		protected override void OnEnable()
		{
			Execute(null, true);
		}
	}
}
