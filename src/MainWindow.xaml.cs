/*
 * Fills the primary screen with a window and lines up its buttons, slider and count label along
 * the right edge. It then scatters UserControl1 tiles at random positions, one for each whole unit
 * of the slider value. At startup, saved song path, image path and count are taken from
 * AppCurrentContext only when both PrimaryA and ActiveLicenseKey are non-empty. The refresh and
 * change actions clear the canvas and rebuild it, while UserControlHidding collects reported tiles
 * and purges some of them in batches. Closing the window writes the current paths and slider count
 * back through AppSettingsOperations.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WpfApplication16
{
    public partial class MainWindow : Window
    {
        #region private vars

        /// <summary>
        /// Supplies the random positions used by AddUserControl, so it must be created before
        /// AddMoney first runs.
        /// </summary>
        private AppTools tools;
        /// <summary>
        /// Counts UserControlHidding calls since the last purge and is reset to zero after each
        /// purge, but not when the canvas is rebuilt.
        /// </summary>
        private int hideCount;
        /// <summary>
        /// Holds only the tiles reported through UserControlHidding, not every tile on the canvas.
        /// </summary>
        private List<UserControl1> userControls;
        /// <summary>
        /// Given to every new tile, and saved again when the window closes.
        /// </summary>
        private string defaultImagePath;
        private string defaultSongPath;

        public string DefaultImagePath
        {
            get { return defaultImagePath; }
            set { defaultImagePath = value; }
        }

        public string DefaultSongPath
        {
            get { return defaultSongPath; }
            set { defaultSongPath = value; }
        }
        #endregion

        #region ctor

        public MainWindow()
        {


            InitializeComponent();


            Title = AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION;

            Top = 0.0;
            Left = 0.0;

            this.Width = SystemParameters.PrimaryScreenWidth;

            this.Height = SystemParameters.PrimaryScreenHeight;

            // Positions are worked out from the screen width; button1 sits flush against the right
            // edge, 40 units from the top.
            Canvas.SetLeft(button1, this.Width - button1.Width);
            Canvas.SetTop(button1, 40.0);


            Canvas.SetLeft(btnQuit, this.Width - btnQuit.Width - 30.0);
            // For example, a 1920-wide screen with a 100-wide btnQuit puts the slider at 1920 - 50
            // - 42 = 1828.
            Canvas.SetLeft(slider1, this.Width - (btnQuit.Width / 2.0) - 42.0);
            Canvas.SetTop(slider1, 80.0);


            Canvas.SetTop(btnQuit, 255.0);

            Canvas.SetTop(lblCount, 160.0);
            Canvas.SetLeft(lblCount, this.Width - btnQuit.Width - 40.0);

            Canvas.SetLeft(btnRegister, this.Width - btnQuit.Width - 30.0);
            Canvas.SetTop(btnRegister, 295.0);

            Canvas.SetTop(btnChange, 40.0);
            Canvas.SetLeft(btnChange, this.Width - (btnChange.Width * 2.0) - 5.0);


            defaultSongPath = "sunet/chime_up.wav";
            defaultImagePath = "img/ban4.png";

            // Unless both values are non-empty, the register button stays visible and the built-in
            // song and image paths are kept.
            if ((!AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty)) &&
                (!AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
            {
                btnRegister.Visibility = System.Windows.Visibility.Hidden;


                if ((AppCurrentContext.GetInstance().SavedSongPath != null) &&
                            (!AppCurrentContext.GetInstance().SavedSongPath.Equals(string.Empty)))
                {
                    defaultSongPath = AppCurrentContext.GetInstance().SavedSongPath;

                }

                if ((AppCurrentContext.GetInstance().SavedImagePath != null) &&
                                  (!AppCurrentContext.GetInstance().SavedImagePath.Equals(string.Empty)))
                    {
                        defaultImagePath = AppCurrentContext.GetInstance().SavedImagePath;
                    }


                // Only counts from 11 to 200 are used; any other count leaves the slider at the
                // value it already has.
                if ((AppCurrentContext.GetInstance().ImageCount > 10) &&
                    (AppCurrentContext.GetInstance().ImageCount < 201))
                    {
                        try
                        {

                            slider1.Value = AppCurrentContext.GetInstance().ImageCount;
                        }

                        catch { }
                    }
                                
                
            
            }


                            // Created after the saved settings are read and just before AddMoney,
                            // which needs both of these.
                            tools = new AppTools();
            userControls = new List<UserControl1>();

            AddMoney();

        }

        #endregion

        public void AddMoney()
        {
            // The loop runs while i is at most the slider value, so a value of 12.5 adds 12 tiles.
            for (int i = 1; i <= slider1.Value; i++)
            {
                this.AddUserControl();
            }
        }

        #region public methods
        public void AddUserControl()
        {
            UserControl1 ctrl1 = new UserControl1();
            ctrl1.MainWindowObject = this;

            Canvas.SetLeft(ctrl1, tools.GetRandomLeft((int) this.Width));
            Canvas.SetTop(ctrl1, tools.GetRandomTop((int) this.Height));

            ctrl1.Width = 163.0;
            ctrl1.Height = 128.0;

            ctrl1.SongPath = defaultSongPath;
            ctrl1.ImagePath = defaultImagePath;

            // Called only after ImagePath is set, so the background comes from the chosen image.
            ctrl1.UpdateBackgroundImage();

            canvas1.Children.Add(ctrl1);
        }
        #endregion

         #region event methods

        private void button1_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Tiles are gathered first and removed in a second loop, because Children cannot
                // change while it is being enumerated.
                List<Control> ctrlsToremove = new List<Control>();
                foreach (Control ctrl in canvas1.Children)
                {
                    if (ctrl != null)
                    {
                        if (ctrl is UserControl)
                        {
                            ctrlsToremove.Add(ctrl);


                            if (((UserControl1)ctrl).Canta != null)
                            {
                                ((UserControl1)ctrl).Canta.Stop();
                                ((UserControl1)ctrl).Canta.Close();
                                ((UserControl1)ctrl).Canta = null;

                            }


                        }
                    }
                }

                foreach (Control ctrl in ctrlsToremove)
                {
                    canvas1.Children.Remove(ctrl);
                }
                // The tracked list is emptied because every tile it named has just left the
                // canvas.
                userControls.Clear();

                // Rebuilds the canvas with as many tiles as the slider now shows.
                AddMoney();

                GC.Collect();
            }

            catch { }

            
            
        }                        

        private void btnQuit_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                // Blocks the UI thread for two seconds before the sounds are stopped.
                System.Threading.Thread.Sleep(2000);

                UserControl1 userControl;
        foreach (Control ctrl in canvas1.Children)
        {
            if (ctrl is UserControl1)
            {

                userControl = (UserControl1)ctrl;
                if (userControl.Canta != null)
                {
                    userControl.Canta.Stop();
                    userControl.Canta.Close();
                    userControl.Canta = null;
                }
            }


        }
                        
        GC.Collect();


            }
            catch { }

            // Placed outside the try, so the application shuts down even if stopping a sound
            // throws.
            Application.Current.Shutdown();
           
        }
        #endregion

        /// <summary>
        /// Example: after the 11th call, the first seven tracked tiles are stopped, closed and
        /// taken off both the list and the canvas, leaving four. If the list was cleared by a
        /// rebuild, fewer tiles may be left, and the loop simply ends at the end of the list.
        /// </summary>
        public void UserControlHidding(UserControl1 ctrl1)
        {

            try
            {

                userControls.Add(ctrl1);
                hideCount++;

                if (hideCount > 10)
                {
                    int counter = 0;


                    List<UserControl1> usrCtrlToremove = new List<UserControl1>();
                    foreach (UserControl1 hiddenControl in userControls)
                    {
                        counter++;
                        hiddenControl.Canta.Stop();
                        hiddenControl.Canta.Close();
                         hiddenControl.Canta = null;
                        usrCtrlToremove.Add(hiddenControl);
                         // Checked after each add, so the loop breaks once the seventh tile has
                         // been added.
                         if (counter > 6)
                        {
                        break;
                    }
                    }

                    // Removal happens in a separate pass so that userControls does not change
                    // while it is being enumerated.
                    foreach (UserControl1 hiddenControl in usrCtrlToremove)
                    {
                        userControls.Remove(hiddenControl);
                        canvas1.Children.Remove(hiddenControl);
                    }
                    usrCtrlToremove.Clear();

                    hideCount = 0;

                    GC.Collect();



                }

            }
            catch { }
           
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The event can fire while the window is still being built, before lblCount has been
            // assigned.
            if (lblCount != null)
            {
                lblCount.Content = slider1.Value;
            }
        }

        private void btnChange_Click(object sender, RoutedEventArgs e)
        {
            Selection selection = new Selection();
            selection.WndParent = this;
            // The main window stays hidden for as long as the modal Selection dialog is open.
            this.Visibility = System.Windows.Visibility.Hidden;
            selection.ShowDialog();
            this.Visibility = System.Windows.Visibility.Visible;
            // Rebuilds every tile so it uses the song and image paths as they stand after the
            // dialog closes.
            this.button1_Click(null, null);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AppCurrentContext.GetInstance().SavedImagePath = defaultImagePath;
            AppCurrentContext.GetInstance().SavedSongPath = defaultSongPath;
            // The cast truncates the value, so 12.5 is saved as 12.
            AppCurrentContext.GetInstance().ImageCount = (int)slider1.Value;
            AppSettingsOperations op = new AppSettingsOperations();
            op.SaveApplicationSettings();
            System.Threading.Thread.Sleep(100);


        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // The license dialog is modal, and the main window is shown again only after it
            // closes.
            this.Hide();
            EnterLicense license = new EnterLicense();
            license.ShowDialog();
            this.Show();
        }
    }
}
