using Xunit;
using Resources = global::ZalriZo.Properties.Resources;

namespace ZalriZo.Tests.ZalriZo
{
    public class ResourcesTests
    {
        [Fact]
        public void Embedded_resources_give_readable_filters_and_markers_for_hidden_keys()
        {
            Assert.EndsWith("|*.tdotproj", Resources.FileOpenFilter);
            Assert.Equal("[#glg]", Resources.glg);
            Assert.NotNull(Resources.IMAGE_PLAY_FORWARD);
        }
    }
}
