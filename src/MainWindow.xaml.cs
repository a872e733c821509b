using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace foldercombination
{
	/// <summary>
	/// MainWindow.xaml 的交互逻辑
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// InitializeComponent wires up the XAML controls and handlers named in MainWindow.cs.
		/// </summary>
		public MainWindow()
		{
			this.InitializeComponent();
		}
	}
}
