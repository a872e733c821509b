using System;
using System.Diagnostics;
using System.IO;

namespace foldercombination
{
	public partial class MainWindow
	{
		/// <summary>
		/// One shared generator, so quick successive renames do not reuse the same seed.
		/// </summary>
		private static Random ranNum = new Random();
		private string[] preFiles;

		private delegate void ThreadDelegate();

		private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				DragMove();
			}
			catch
			{ }
		}

		private void closeBtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.Close();
		}

		private void helpBtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			Process.Start("http://tools.example/other-soft/foldercombination/");
		}

		private void Window_Drop(object sender, System.Windows.DragEventArgs e)
		{
			// The dropped paths are read here on the UI thread, as the drag data can't be read
			// from another thread once Drop returns.
			preFiles = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
			// BeginInvoke runs startworking on a thread-pool thread, keeping the window
			// responsive.
			new ThreadDelegate(startworking).BeginInvoke(null, null);
		}

		private void startworking()
		{
			Stopwatch sw = new Stopwatch();
			if (preFiles != null)
			{
				ThreadDelegate showWorking = () => { result.Text = "请稍候，整理中……"; };
				ThreadDelegate showError = () => { result.Text = "::>_<::\r\n未知错误？"; };
				bool failed = false;
				// Controls belong to the UI thread, so every text update is marshalled through the
				// Dispatcher.
				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, showWorking);
				sw.Start();

				foreach (string fileFolder in preFiles)
				{
					if (!Directory.Exists(fileFolder))
					{
						continue;
					}
					// AllDirectories also lists files already at the top level; moving one onto
					// itself does nothing, so it stays as it is.
					string[] sFiles = Directory.GetFiles(fileFolder, "*.*", SearchOption.AllDirectories);
					foreach (string sourceFile in sFiles)
					{
						try
						{
							File.Move(sourceFile, fileFolder + "\\" + sourceFile.Substring(sourceFile.LastIndexOf("\\") + 1));
						}
						catch
						{
							try
							{
								// On a clash a number from 0 to 99 998 is appended, e.g. a.txt
								// becomes a4821.txt; if that fails too the file stays and the error is shown.
								File.Move(sourceFile, fileFolder + "\\" + Path.GetFileNameWithoutExtension(sourceFile) + ranNum.Next(99999).ToString() + Path.GetExtension(sourceFile));
							}
							catch
							{
								failed = true;
							}
						}
					}
				}
				foreach (string fileFolder in preFiles)
				{
					if (Directory.Exists(fileFolder))
					{
						string[] subs = Directory.GetDirectories(fileFolder);
						foreach (string subfolder in subs)
						{
							// Only subfolders with no files left at any depth are deleted,
							// recursively.
							if (Directory.GetFiles(subfolder, "*", SearchOption.AllDirectories).Length == 0)
							{
								try
								{
									Directory.Delete(subfolder, true);
								}
								catch
								{
									failed = true;
									this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, showError);
								}
							}
						}
					}
				}
				preFiles = null;
				sw.Stop();
				TimeSpan elapsed = sw.Elapsed;
				ThreadDelegate showDone = () => { result.Text = "整理完成\r\n耗时" + string.Format("{0:00}.{1:00}", (int)elapsed.TotalSeconds, elapsed.Milliseconds / 10) + "秒"; };
				// After a failure the error stays on screen in place of the finish message.
				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, failed ? showError : showDone);
			}
		}

		private void Window_DragEnter(object sender, System.Windows.DragEventArgs e)//确认可接收
		{
			if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
			{
				e.Effects = System.Windows.DragDropEffects.Link;
			}
			else
			{
				e.Effects = System.Windows.DragDropEffects.None;
			}
		}
	}
}
