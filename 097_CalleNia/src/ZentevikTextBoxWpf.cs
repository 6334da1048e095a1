/*
 * Text box with bindable LabelText and LabelTextColor properties and a read-only HasText flag, all
 * registered once in the static constructor. The default style key makes WPF look up a style for
 * this type rather than for TextBox. HasText is recomputed on every text change so that a template
 * or trigger can react to empty input.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CalleNia
{
    public class ZentevikTextBoxWpf : TextBox
    {
        public static DependencyProperty LabelTextProperty;
        public static DependencyProperty LabelTextColorProperty;
        private static DependencyPropertyKey hasTextPropertyKey;
        private static DependencyProperty hasTextProperty;

        static ZentevikTextBoxWpf()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikTextBoxWpf), new FrameworkPropertyMetadata(typeof(ZentevikTextBoxWpf)));
            LabelTextProperty = DependencyProperty.Register(nameof(LabelText), typeof(string), typeof(ZentevikTextBoxWpf));
            LabelTextColorProperty = DependencyProperty.Register(nameof(LabelTextColor), typeof(Brush), typeof(ZentevikTextBoxWpf));
            // HasText can be set only through this private key, so outside code can read or bind
            // it but not change it.
            hasTextPropertyKey = DependencyProperty.RegisterReadOnly(nameof(HasText), typeof(bool), typeof(ZentevikTextBoxWpf), new PropertyMetadata());
            hasTextProperty = hasTextPropertyKey.DependencyProperty;
        }

        public bool HasText
        {
            get { return (bool)GetValue(hasTextProperty); }
            private set { SetValue(hasTextPropertyKey, value); }
        }

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public Brush LabelTextColor
        {
            get { return (Brush)GetValue(LabelTextColorProperty); }
            set { SetValue(LabelTextColorProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // This runs after the base class raises TextChanged, so handlers of that event still
            // see the previous HasText.
            HasText = Text.Length > 0;
        }
    }
}
