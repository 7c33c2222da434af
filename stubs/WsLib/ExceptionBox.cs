// Stand-in for the maker's own UI library WsLib (WsLib.Forms.ExceptionBox), which can't be had:
// shows a caught exception to the user in a message box.
using System;
using System.Windows.Forms;

namespace WsLib.Forms
{
	public class ExceptionBox
	{
		public static void Show(Exception exception)
		{
			MessageBox.Show(exception.Message, exception.GetType().Name,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
