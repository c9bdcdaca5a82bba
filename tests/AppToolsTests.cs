/*
 * Draws 2000 random positions for a 1366 by 768 window and checks that each one stays in range.
 */
using WpfApplication16;
using Xunit;

namespace SoundGame.Tests
{
    public class AppToolsTests
    {
        [Fact]
        public void PlacedControlsStayInsideTheWindowAndClearOfTheButtons()
        {
            AppTools tools = new AppTools();
            for (int i = 0; i < 2000; i++)
            {
                int left = tools.GetRandomLeft(1366);
                int top = tools.GetRandomTop(768);
                // A control is 163 x 128; btnChange starts at width - 155.
                Assert.InRange(left, 0, 1366 - 155 - 163);
                // GetRandomTop reaches at most 768 - 40 - 128 = 600, which is inside this bound of
                // 640.
                Assert.InRange(top, 0, 768 - 128);
            }
        }
    }
}
