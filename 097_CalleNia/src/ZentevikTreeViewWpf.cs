/*
 * Tree view that makes WPF look up a default style keyed to this class, not TreeView.
 */
using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    public class ZentevikTreeViewWpf : TreeView
    {
        static ZentevikTreeViewWpf()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikTreeViewWpf), new FrameworkPropertyMetadata(typeof(ZentevikTreeViewWpf)));
        }
    }
}
