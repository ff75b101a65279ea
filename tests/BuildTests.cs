using Xunit;

namespace Planet.Tests
{
    public class BuildTests
    {
        [Fact]
        public void SolutionBuilds()
        {
            Assert.NotNull(typeof(Host.Program).Assembly);
        }
    }
}
