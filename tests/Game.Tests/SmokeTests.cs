using Xunit;

namespace Game.Tests
{
    public class SmokeTests : GameTest
    {
        [Fact]
        public void SplashStarts()
        {
            Start();
            Assert.StartsWith("scene Splash", Screen());
        }
    }
}
