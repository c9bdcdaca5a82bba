using System;

namespace WpfApplication16
{
    /// <summary>
    /// Places the picture controls of the main window at random.
    /// </summary>
    public class AppTools
    {
        // Size of a picture control, as MainWindow.AddUserControl sets it.
        private const int CONTROL_WIDTH = 163;
        private const int CONTROL_HEIGHT = 128;
        // Width of the column of buttons at the window's right edge; btnChange starts there.
        private const int BUTTONS_WIDTH = 155;
        // Title bar and borders, which the canvas does not get of the window's height.
        private const int WINDOW_FRAME_HEIGHT = 40;

        private Random random;

        public AppTools()
        {
            random = new Random();
        }

        public int GetRandomLeft(int width)
        {
            return random.Next(0, width - BUTTONS_WIDTH - CONTROL_WIDTH + 1);
        }

        public int GetRandomTop(int height)
        {
            return random.Next(0, height - WINDOW_FRAME_HEIGHT - CONTROL_HEIGHT + 1);
        }
    }
}
