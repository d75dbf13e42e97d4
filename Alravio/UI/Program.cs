using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	internal static class Program
	{
		/// <summary>
		/// The console's start. The Main window closes itself when the licence check fails, and
		/// the program then ends.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Alravio.UI.Main main = new Alravio.UI.Main();
			if (!main.IsDisposed) Application.Run(main);
		}
	}
}
