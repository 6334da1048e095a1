/*
 * Declares a combo box and an item type whose static constructors override the default style key,
 * so WPF looks up styles keyed by these types instead of the stock ComboBox and ComboBoxItem
 * styles.
 */
using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    public class ZentevikComboBoxItemWpf : ComboBoxItem
    {
        static ZentevikComboBoxItemWpf()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikComboBoxItemWpf), new FrameworkPropertyMetadata(typeof(ZentevikComboBoxItemWpf)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
    }

    public class ZentevikComboBoxWpf : ComboBox
    {
        static ZentevikComboBoxWpf()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikComboBoxWpf), new FrameworkPropertyMetadata(typeof(ZentevikComboBoxWpf)));
        }
    }
}
