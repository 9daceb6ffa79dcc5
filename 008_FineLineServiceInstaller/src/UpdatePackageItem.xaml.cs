using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace FineLineServiceInstaller
{
    /// <summary>
    /// Interaction logic for UpdatePackageItem.xaml
    /// One tile of the package list: an icon, the package's caption and its file name.
    /// </summary>
    public partial class UpdatePackageItem : UserControl
    {
        private string packageIcon = "";
        private string packageType = "";
        private string packageShow = "";

        /// <summary>
        /// Raised with the tile as sender when the tile is clicked.
        /// </summary>
        public event EventHandler Clicked;

        public UpdatePackageItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pack URI of the tile's image.
        /// </summary>
        public string PackageIcon
        {
            get { return packageIcon; }
            set
            {
                packageIcon = value;
                ImagePackageIcon.Source = new BitmapImage(new Uri(value));
            }
        }

        /// <summary>
        /// Display prefix plus the package file name, shown under the caption.
        /// </summary>
        public string PackageType
        {
            get { return packageType; }
            set
            {
                packageType = value;
                TextBlockPackageType.Text = value;
            }
        }

        /// <summary>
        /// Caption of the tile.
        /// </summary>
        public string PackageShow
        {
            get { return packageShow; }
            set
            {
                packageShow = value;
                TextBlockPackageShow.Text = value;
            }
        }

        /// <summary>
        /// Full path of the extracted package file that a click installs.
        /// </summary>
        public string ExtractLocation { get; set; } = "";

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
