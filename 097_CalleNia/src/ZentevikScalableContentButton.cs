using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;

namespace CalleNia
{
    /// <summary>
    /// Button whose font shrinks or grows so the longest line of its content fits the control,
    /// between MINIMUM_FONTSIZE and the font size it had when first loaded.
    /// </summary>
    public class ZentevikScalableContentButton : Button
    {
        const int MINIMUM_FONTSIZE = 14;
        double _maxFontSize ;

        public ZentevikScalableContentButton()
        {
            this.Loaded += new RoutedEventHandler(ResizeText);
        }

        void ResizeText(object sender, RoutedEventArgs e)
        {
            // The size at first load becomes the ceiling; IsTextFit rejects any size at or above it.
            if (_maxFontSize == 0)
                _maxFontSize = FontSize;
            // Subscribed only after load so the ceiling is captured before any resize runs.
            SizeChanged -= new SizeChangedEventHandler(ResizeText);
            SizeChanged += new SizeChangedEventHandler(ResizeText);
            FontSize = FindProperFontSize(ActualWidth, ActualHeight);
        }

        void ResizeText(object sender, SizeChangedEventArgs e)
        {
            FontSize = FindProperFontSize(ActualWidth, ActualHeight);
        }

        double FindProperFontSize(double width, double height)
        {
            // without content there is nothing to measure
            if (Content == null)
                return FontSize;

            // measure the longest line only
            var text = Content.ToString();
            if (text.Contains(System.Environment.NewLine))
            {
                // Splitting on each newline character leaves empty entries between "\r" and "\n";
                // they are never longer, so the longest line is unaffected.
                var splitted = text.Split(System.Environment.NewLine.ToCharArray());
                var longest = string.Empty;
                for (var i = 0; i < splitted.Length; i++)
                {
                    var next = splitted[i];
                    if (next.Length > longest.Length)
                        longest = next;
                }
                text = longest;
            }

            var priorFontSize = FontSize;
            var fitFound = false;
            var unsuccessfulAttempt = false;

            // Grows by 1 while text fits; after the first miss, shrinks by 1 until it fits again.
            // With a 20 load size, a start at 20 fails (not below the ceiling) and settles at 19
            // if that fits.
            while (!fitFound && !string.IsNullOrEmpty(text))
            {
                if (IsTextFit(text, priorFontSize, width, height))
                {
                    if (unsuccessfulAttempt)
                        fitFound = true;
                    else
                        priorFontSize += 1;
                }
                else
                {
                    priorFontSize -= 1;
                    unsuccessfulAttempt = true;
                }
                // Clamps the result; at or below 14 the loop stops with 14 even when text still
                // overflows.
                if (priorFontSize <= MINIMUM_FONTSIZE) return MINIMUM_FONTSIZE;
            }

            return priorFontSize.Equals(FontSize) ? FontSize : priorFontSize;
        }

        bool IsTextFit(string text, double fontSize, double maxWidth, double maxHeight)
        {

            if (string.IsNullOrEmpty(text))
                return false;

            // create formattedtext on the parameter string
            var formattedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, FontFamily.GetTypefaces().First(), fontSize, Foreground);

            // return whether the size fits in parameter size
            return formattedText.Width < maxWidth && formattedText.Height < maxHeight && fontSize < _maxFontSize;
        }
    }
}
