using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExampleSceneBuildsWithThreeFieldsWaitingForFertilizer()
        {
            var scene = new ExampleScene();

            Assert.All(new[] { 0, 1, 2 }, p_index => Assert.Equal(scene.Assets.FertillizedStage, scene.Field(p_index).CurrentController.Definition));
        }
    }
}
