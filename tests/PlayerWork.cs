/*
 * Helpers that give the player tools and supplies, then drive the fertilize, plough and sow steps
 * on fields through the scene; the test classes import them with a static using.
 */
using Example;
using ElleLia.VF.Items.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The player's field work shared by the tests: the tools and supplies, and the steps up to sowing.
    /// </summary>
    internal static class PlayerWork
    {
        /// <summary>
        /// Gives the four tools plus p_amount of fertilizer and of wheat seeds, and returns the
        /// same scene so it can be chained after construction.
        /// </summary>
        public static ExampleScene Supplied(ExampleScene p_scene, int p_amount)
        {
            var assets = p_scene.Assets;
            p_scene.Give(p_scene.Player, assets.Shovel, assets.Hoe, assets.IronHoe, assets.Bag);

            p_scene.Give(p_scene.Player, assets.Fertilizer, p_amount);
            p_scene.Give(p_scene.Player, assets.WheatSeeds, p_amount);
            return p_scene;
        }

        public static void Work(ExampleScene p_scene, ItemSchemeSO p_tool, ItemSchemeSO p_supply, params GameObject[] p_fields)
        {
            p_scene.Equip(p_tool);
            if (p_supply != null)
            {
                p_scene.Equip(p_supply);
            }

            // Every field must accept the interaction, or the test fails at this step.
            Assert.All(p_fields, p_field => Assert.True(p_scene.Interact(p_field)));
        }

        /// <summary>
        /// The order is fixed: the shovel with fertilizer first, then the given hoe without a
        /// supply, then the bag with seeds. Each stage covers all fields before the next one
        /// starts.
        /// </summary>
        public static void Sow(ExampleScene p_scene, ItemSchemeSO p_hoe, params GameObject[] p_fields)
        {
            Work(p_scene, p_scene.Assets.Shovel, p_scene.Assets.Fertilizer, p_fields);
            Work(p_scene, p_hoe, null, p_fields);
            Work(p_scene, p_scene.Assets.Bag, p_scene.Assets.WheatSeeds, p_fields);
        }
    }
}
