using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WpfApplication16
{
    /// <summary>
    /// A picture on the main window's canvas that plays its sound and hides when clicked.
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        private MainWindow mainWindowObject;
        private string imagePath;
        private string songPath;
        private MediaPlayer canta;

        public MainWindow MainWindowObject
        {
            get { return mainWindowObject; }
            set { mainWindowObject = value; }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }

        public string SongPath
        {
            get { return songPath; }
            set { songPath = value; }
        }

        public MediaPlayer Canta
        {
            get { return canta; }
            set { canta = value; }
        }

        public UserControl1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the picture at ImagePath, taken from the program's folder when relative. A
        /// missing picture leaves the control blank.
        /// </summary>
        public void UpdateBackgroundImage()
        {
            try
            {
                Background = new ImageBrush(new BitmapImage(
                    new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imagePath))));
            }
            catch
            {
            }
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A missing sound file only raises MediaFailed, so the control stays silent.
            canta = new MediaPlayer();
            canta.Open(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, songPath)));
            canta.Play();
            Visibility = Visibility.Hidden;
            mainWindowObject.UserControlHidding(this);
        }
    }
}
