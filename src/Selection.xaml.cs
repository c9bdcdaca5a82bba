using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace WpfApplication16
{
    /// <summary>
    /// Lets the user pick the picture and the sound of the main window's controls.
    /// </summary>
    public partial class Selection : Window
    {
        private MainWindow wndParent;

        public MainWindow WndParent
        {
            get { return wndParent; }
            set { wndParent = value; }
        }

        public Selection()
        {
            InitializeComponent();
            Title = AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FillList(lstImages, "img", wndParent.DefaultImagePath);
            FillList(lstSongs, "sunet", wndParent.DefaultSongPath);
        }

        /// <summary>
        /// Lists the files of a folder in the program's folder as "folder/NAME", the form of the
        /// default paths, and selects the current one.
        /// </summary>
        private void FillList(ListBox list, string folder, string current)
        {
            string folderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            if (Directory.Exists(folderPath))
            {
                foreach (string file in Directory.GetFiles(folderPath))
                {
                    list.Items.Add(folder + "/" + Path.GetFileName(file));
                }
            }
            list.SelectedItem = current;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // A list left without a choice keeps the old value.
            if (lstImages.SelectedItem != null)
            {
                wndParent.DefaultImagePath = (string)lstImages.SelectedItem;
            }
            if (lstSongs.SelectedItem != null)
            {
                wndParent.DefaultSongPath = (string)lstSongs.SelectedItem;
            }
            Close();
        }
    }
}
