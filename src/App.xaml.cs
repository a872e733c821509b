using System.Windows;

namespace foldercombination
{
	public partial class App : Application
	{
	}
}
