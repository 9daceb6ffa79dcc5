/*
 * A WPF window that displays three sets of release notes and can save them to disk. Each property
 * setter stores its text in a field and also appends it to a matching text box. The save handler
 * then writes the three stored strings to three .rtf files in the user's Personal folder. After
 * each write it marks the button "Saved" and disables it.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Media;
using System;
using System.Windows.Media;

namespace FineLineServiceInstaller
{
  public partial class ReleaseNotesWindow : Window
  {
    private string gHMIReleaseNotes = "";
    /// <summary>
    /// The setter replaces the stored field but appends to the text box. Setting it twice therefore
    /// shows both texts, while only the last one is saved.
    /// </summary>
    public string GHMIReleaseNotes
    {
      set { gHMIReleaseNotes = value; ReleaseNotesFieldGHMI.AppendText(value); }
    }

    private string fLGCReleaseNotes = "";
    public string FLGCReleaseNotes
    {
      set { fLGCReleaseNotes = value; ReleaseNotesFieldFLGC.AppendText(value); }
    }

    private string cLFSReleaseNotes = "";
    public string CLFSReleaseNotes
    {
      set { cLFSReleaseNotes = value; ReleaseNotesFieldCLFS.AppendText(value); }
    }

    public ReleaseNotesWindow()
    {
      InitializeComponent();

      // Shows the path of the first file that the save handler writes.
      SaveLabel.Content = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\HMIReleaseNotes.rtf";
    }

    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
      // File.CreateText overwrites any existing file. An empty line is written before and after
      // the stored text. If this throws, the later files are not written and the button stays
      // enabled.
      using (StreamWriter writer = File.CreateText(
          Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\HMIReleaseNotes.rtf"))
      {
        writer.WriteLine("");
        writer.Write(gHMIReleaseNotes);
        writer.WriteLine("");

        SaveButton.Background = new SolidColorBrush(Colors.Green);
        SaveButton.Foreground = new SolidColorBrush(Colors.Black);
        SaveButton.Content = "Saved";
        SaveButton.IsEnabled = false;
      }

      // Writes the second set of notes with the same empty-line layout.
      using (StreamWriter writer = File.CreateText(
          Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FLGCReleaseNotes.rtf"))
      {
        writer.WriteLine("");
        writer.Write(fLGCReleaseNotes);
        writer.WriteLine("");

        SaveButton.Background = new SolidColorBrush(Colors.Green);
        SaveButton.Foreground = new SolidColorBrush(Colors.Black);
        SaveButton.Content = "Saved";
        SaveButton.IsEnabled = false;
      }

        // Writes the third set of notes, which is the last file.
        using (StreamWriter writer = File.CreateText(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CLFSReleaseNotes.rtf"))
        {
            writer.WriteLine("");
            writer.Write(cLFSReleaseNotes);
            writer.WriteLine("");

            SaveButton.Background = new SolidColorBrush(Colors.Green);
            SaveButton.Foreground = new SolidColorBrush(Colors.Black);
            SaveButton.Content = "Saved";
            SaveButton.IsEnabled = false;
        }
    }
  }
}
