/*
 * Shows a file or directory path in a label, shortening the directory part until the text fits the
 * label's width. TrimText builds the content whenever FilePath changes, when the label loads, and
 * on every later size change. It measures the text with the label's current font, size and brush.
 * Paths not found on disk are shown unchanged.
 */
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace CalleNia
{
    public class ZentevikPathTrimmingLabel : Label
    {
        public static readonly System.Windows.DependencyProperty FilePathProperty =
            System.Windows.DependencyProperty.Register(nameof(FilePath), typeof(string), typeof(ZentevikPathTrimmingLabel), new System.Windows.UIPropertyMetadata(string.Empty));

        public ZentevikPathTrimmingLabel()
        {
            Loaded += trimming_Loaded;
        }

        public string FilePath
        {
            get => (string)GetValue(FilePathProperty);
            set => SetValue(FilePathProperty, value);
        }

        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Before layout ActualWidth is zero, so TrimText returns the full path until Loaded or
            // SizeChanged runs it again.
            if (e.Property == FilePathProperty)
                Content = TrimText(ActualWidth);

            base.OnPropertyChanged(e);
        }

        private void trimming_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded can fire more than once, so removing first keeps exactly one SizeChanged
            // subscription.
            SizeChanged -= trimming_SizeChanged;
            SizeChanged += trimming_SizeChanged;
            Content = TrimText(ActualWidth);
        }

        private void trimming_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            Content = TrimText(ActualWidth);
        }

        private string TrimText(double width)
        {
            string fileName = string.Empty,
                    dir = string.Empty;
            bool isFormattedTextDoesNotFit = false,
                    doesDirStringHasMoreThan1Char = false;

            // Narrow or not yet laid-out labels skip measuring and show the untouched path.
            if (width < 50)
                return FilePath;


            // Determining what it would look like when not trimmed at all.
            if (File.Exists(FilePath) || Directory.Exists(FilePath))
            {
                fileName = Path.GetFileName(FilePath);
                dir = Path.GetDirectoryName(FilePath);
            }
            // Otherwise, we'd better do some trimming.
            while (isFormattedTextDoesNotFit = true)
            {
                // Finally, the last chance to avoid trimming. This can happen
                // after trimming.
                FormattedText formattedText = new FormattedText(
                    string.Format(@"{0}\{1}", dir, fileName),
                    System.Globalization.CultureInfo.CurrentCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    this.FontFamily.GetTypefaces().First(),
                    this.FontSize,
                    this.Foreground);

                // The font size acts as a margin: the text must be narrower than the width by more
                // than one em.
                if (formattedText.Width + this.FontSize < width) break;

                // If we're trimming, this will become true.
                doesDirStringHasMoreThan1Char = true;
                // Each pass drops one character from the end of the directory, so "C:\Data\Logs"
                // with "a.txt" next tries "C:\Data\Log\a.txt". With no directory left to cut,
                // including paths not found on disk, the full path is returned.
                if (!string.IsNullOrEmpty(dir))
                {
                    // Otherwise, the program will crash.
                    dir = dir.Substring(0, dir.Length - 1);
                    // If there is nothing left to trim, return only the file name.
                    if (dir.Length == 0)
                        return string.Format(@"\{0}", fileName);
                }
                else
                    return FilePath;
            }

            if (doesDirStringHasMoreThan1Char)
                return string.Format(@"{0}\{1}", dir, fileName);
            else
                return FilePath;

        }
    }
}
