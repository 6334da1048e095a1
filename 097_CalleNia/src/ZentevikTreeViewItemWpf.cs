/*
 * Tree view item that makes WPF look up a default style keyed to this class, not TreeViewItem.
 */
using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    public class ZentevikTreeViewItemWpf : TreeViewItem
    {
        static ZentevikTreeViewItemWpf()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikTreeViewItemWpf), new FrameworkPropertyMetadata(typeof(ZentevikTreeViewItemWpf)));
        }
    }
}
