/*
 * Scales a label's font so that the longest line of its text fits the control's actual size. The
 * size stays between 12 and the font size the label had when first loaded. The Loaded handler
 * captures that ceiling, attaches the SizeChanged handler and sizes once, and each later resize
 * recomputes the size. FindProperFontSize walks the size up or down one point at a time, asking
 * IsTextFit whether the measured text fits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;

namespace CalleNia
{
    public class ZentevikScalableContentLabel : Label
    {
        static readonly DependencyProperty ContentProperty =
           DependencyProperty.Register(nameof(Content), typeof(string), typeof(ZentevikPathTrimmingLabel), new UIPropertyMetadata(string.Empty));

        const int MINIMUM_FONTSIZE = 12;
        double _maxFontSize;

        public string Content
        {
            get => (string)GetValue(ContentProperty);
            set
            {
                SetValue(ContentProperty, value);
                base.Content = Content;
            }
        }

        public ZentevikScalableContentLabel()
        {
            this.Loaded += new RoutedEventHandler(ResizeText);
        }

        void ResizeText(object sender, RoutedEventArgs e)
        {
            // The font size at first load is the upper limit; sizes must stay strictly below it to count
            // as fitting.
            if (_maxFontSize == 0)
                _maxFontSize = this.FontSize;
            // Removing before adding keeps a single SizeChanged subscription even when Loaded
            // fires again after the label re-enters the visual tree. Delegates compare by target
            // and method, so the fresh instance removes the old one.
            this.SizeChanged -= new SizeChangedEventHandler(ResizeText);
            this.SizeChanged += new SizeChangedEventHandler(ResizeText);
            this.FontSize = FindProperFontSize(this.ActualWidth, this.ActualHeight);
        }

        void ResizeText(object sender, SizeChangedEventArgs e)
        {
            this.FontSize = FindProperFontSize(this.ActualWidth, this.ActualHeight);
        }

        double FindProperFontSize(double width, double height)
        {
            // without content there is nothing to measure
            if (base.Content == null)
                return this.FontSize;

            // measure the longest line only
            var text = base.Content.ToString();
            if (text.Contains(System.Environment.NewLine))
            {
                // Splitting on each newline character separately leaves empty pieces between the
                // carriage return and line feed, and those never win: "ab\r\ncdef" gives "ab", "",
                // "cdef" and picks "cdef".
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

            var priorFontSize = this.FontSize;
            var fitFound = false;
            var unsuccessfulAttempt = false;

            while (!fitFound && !string.IsNullOrEmpty(text))
            {
                // The size grows one point while the text fits and nothing has failed yet; after
                // the first miss it shrinks until a fit is found. Starting at 20 with a ceiling of
                // 20, size 20 fails the ceiling test and 19 fits, so the result is 19.
                if (this.IsTextFit(text, priorFontSize, width, height))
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
                // This check runs after every step, so reaching 12 ends the search even if 12
                // would not fit.
                if (priorFontSize <= MINIMUM_FONTSIZE) return MINIMUM_FONTSIZE;
            }

            return priorFontSize.Equals(this.FontSize) ? this.FontSize : priorFontSize;
        }

        bool IsTextFit(string text, double fontSize, double maxWidth, double maxHeight)
        {

            if (string.IsNullOrEmpty(text))
                return false;

            // create formattedtext on the parameter string
            var formattedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, FontFamily.GetTypefaces().First(), fontSize, this.Foreground);

            // return whether the size fits in parameter size
            return formattedText.Width < maxWidth && formattedText.Height < maxHeight && fontSize < _maxFontSize;
        }
    }
}
