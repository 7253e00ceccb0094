/*
 * Starts the level editor by running its main form with visual styles enabled.
 */
using System;
using System.Windows.Forms;

namespace LevelEd {
	static class Program {
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new TMainForm());
		}
	}
}
