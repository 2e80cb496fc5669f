/*
 * Shared base for the form tests: each test instance gets a fresh temporary folder and starts with
 * the program's registry settings deleted, and disposal deletes both again. Helpers start the
 * form, reach its private controls and protected event methods by reflection, and make files of a
 * given size and write time. Tests run one at a time because they all share that registry key.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace mvFile.Tests
{
	/// <summary>
	/// Starts Form1 as the program does, with no saved settings, in a temporary folder of its own.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		/// <summary>
		/// A new GUID for each instance keeps each test's files apart, so Dispose deletes only this
		/// test's folder.
		/// </summary>
		protected readonly string dir = Path.Combine(Path.GetTempPath(), "mvFileTest" + Guid.NewGuid().ToString("N"));

		protected FormTest()
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Selnonix\\mvFile", false);
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Selnonix\\mvFile", false);
			Directory.Delete(dir, true);
		}

		protected static Form1 Start()
		{
			Form1 form = new Form1();
			form.Show();
			// Lets the shown form handle its pending window messages before the test reads or sets
			// controls.
			Application.DoEvents();
			return form;
		}

		protected static T Get<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>Raises a control's event as a user's action does, through its On... method.</summary>
		protected static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		protected string MakeFile(string name, int size, DateTime date)
		{
			string path = Path.Combine(dir, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new byte[size]);
			File.SetLastWriteTime(path, date);
			return path;
		}

		protected static ListViewItem Item(ListView list, string name)
		{
			foreach (ListViewItem item in list.Items)
			{
				if (item.Text == name) return item;
			}
			return null;
		}
	}
}
