/*
 * Drives the run button end to end. Source files with fixed write dates are made under a "from"
 * folder, and the form is pointed at a "to" folder and a pattern. The tests then check where files
 * land, whether the source stays, and what the result list and the remembered folders show. Dates
 * in two different years and months make each file's target folder predictable. ClickRun closes
 * any extra form the run opens, so a warning does not block the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace mvFile.Tests
{
	public class RunTests : FormTest
	{
		private readonly DateTime march2020 = new DateTime(2020, 3, 5, 12, 0, 0);
		private readonly DateTime november2021 = new DateTime(2021, 11, 20, 12, 0, 0);

		/// <summary>Starts the form with the source folder listed and the destination and pattern set.</summary>
		private Form1 Run(string pattern, string destination)
		{
			Form1 form = Start();
			// Setting the source folder text fills the file list, whose items start ticked, before
			// the destination and pattern are set.
			Get<ComboBox>(form, "originalComboBox").Text = Path.Combine(dir, "from");
			Get<ComboBox>(form, "copyComboBox").Text = destination;
			Get<ComboBox>(form, "folderComboBox").Text = pattern;
			return form;
		}

		private string To(params string[] parts)
		{
			// Builds a path under dir\to; for example, To("2020", "03", "a.jpg") gives
			// dir\to\2020\03\a.jpg, and with no parts it is the destination root.
			return Path.Combine(new string[] { dir, "to" }.Concat(parts).ToArray());
		}

		[Fact]
		public void CopyPutsEachFileIntoItsYearAndMonthFolder()
		{
			string a = MakeFile(Path.Combine("from", "a.jpg"), 10, march2020);
			string b = MakeFile(Path.Combine("from", "b.png"), 20, november2021);
			using (Form1 form = Run("yyyy/MM", To()))
			{
				Get<Button>(form, "runButton").PerformClick();

				// A March 2020 date under yyyy/MM gives 2020\03, with the month zero-padded.
				Assert.Equal(10, new FileInfo(To("2020", "03", "a.jpg")).Length);
				Assert.Equal(20, new FileInfo(To("2021", "11", "b.png")).Length);
				Assert.True(File.Exists(a) && File.Exists(b));
				ListView copyList = Get<ListView>(form, "copyList");
				Assert.Equal(2, copyList.Items.Count);
				// The second column of a result row holds the folder the file went to.
				Assert.Equal(To() + "\\2020\\03", Item(copyList, "a.jpg").SubItems[1].Text);
			}
		}

		[Fact]
		public void MovePutsEachFileUnderItsExtensionYearAndMonth()
		{
			string a = MakeFile(Path.Combine("from", "a.jpg"), 10, march2020);
			string b = MakeFile(Path.Combine("from", "b.png"), 20, november2021);
			using (Form1 form = Run("ex/yyyy年/MM月", To()))
			{
				Get<RadioButton>(form, "radioMove").Checked = true;
				Get<Button>(form, "runButton").PerformClick();

				Assert.True(File.Exists(To("jpg", "2020年", "03月", "a.jpg")));
				Assert.True(File.Exists(To("png", "2021年", "11月", "b.png")));
				Assert.False(File.Exists(a) || File.Exists(b));
			}
		}

		[Fact]
		public void WithoutMakeFoldersOnlyTheTickedFilesGoStraightIntoTheDestination()
		{
			MakeFile(Path.Combine("from", "a.jpg"), 10, march2020);
			MakeFile(Path.Combine("from", "b.png"), 20, november2021);
			using (Form1 form = Run("yyyy/MM", To()))
			{
				Get<CheckBox>(form, "folderCheckBox").Checked = false;
				Item(Get<ListView>(form, "originalFileList"), "b.png").Checked = false;
				Get<Button>(form, "runButton").PerformClick();

				// Only a.jpg, with no year folders, shows that both the unticked file and the
				// pattern were left out.
				Assert.Equal(new[] { To("a.jpg") }, Directory.GetFileSystemEntries(To()));
			}
		}

		[Fact]
		public void ASubfolderFileListedLaterIsSortedByItsOwnDate()
		{
			MakeFile(Path.Combine("from", "a.jpg"), 10, march2020);
			MakeFile(Path.Combine("from", "sub", "c.jpg"), 30, november2021);
			using (Form1 form = Run("yyyy/MM", To()))
			{
				// Ticking this after the list is filled adds sub\c.jpg, which must still be sorted
				// by its own November 2021 date.
				Get<CheckBox>(form, "subFolderCheckBox").Checked = true;
				Get<Button>(form, "runButton").PerformClick();

				Assert.True(File.Exists(To("2020", "03", "a.jpg")));
				Assert.True(File.Exists(To("2021", "11", "c.jpg")));
			}
		}

		/// <summary>Clicks 実行 and closes each message box that it opens, as a user would; returns their captions.</summary>
		private static List<string> ClickRun(Form1 form)
		{
			List<string> shown = new List<string>();
			// A Windows Forms timer ticks through whatever message loop is running, so it can
			// close a modal window while PerformClick is still blocked.
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					// Each open form other than the main one is recorded by caption and closed;
					// the list is copied first because closing a form changes OpenForms.
					foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
					{
						shown.Add(open.Text);
						open.Close();
					}
				};
				timer.Start();
				Get<Button>(form, "runButton").PerformClick();
			}
			return shown;
		}

		[Fact]
		public void AnEmptyDestinationOrAPatternThatIsNotAFormatWarnsAndCopiesNothing()
		{
			MakeFile(Path.Combine("from", "a.jpg"), 10, march2020);
			using (Form1 form = Run("yyyy/MM", ""))
			{
				// An empty destination must raise exactly one window captioned mvFile.
				Assert.Equal(new[] { "mvFile" }, ClickRun(form));

				Get<ComboBox>(form, "copyComboBox").Text = To();
				Get<ComboBox>(form, "folderComboBox").Text = "{yyyy}/MM";
				Assert.Equal(new[] { "mvFile" }, ClickRun(form));

				Assert.Empty(Get<ListView>(form, "copyList").Items);
				// A refused run does not even create the destination folder.
				Assert.False(Directory.Exists(To()));
				Assert.Equal(new[] { "a.jpg" }, Directory.GetFiles(Path.Combine(dir, "from")).Select(Path.GetFileName));
			}
		}

		[Fact]
		public void TheNextStartOffersTheFoldersOfTheLastRun()
		{
			MakeFile(Path.Combine("from", "a.jpg"), 10, march2020);
			using (Form1 form = Run("yyyy/MM", To()))
			{
				Get<Button>(form, "runButton").PerformClick();
				// After a run, the destination used is remembered in the drop-down list.
				Assert.Equal(new object[] { To() }, Get<ComboBox>(form, "copyComboBox").Items.Cast<object>());
				form.Close();
			}
			using (Form1 form = Start())
			{
				Assert.Equal(new object[] { Path.Combine(dir, "from") }, Get<ComboBox>(form, "originalComboBox").Items.Cast<object>());
				Assert.Equal(new object[] { To() }, Get<ComboBox>(form, "copyComboBox").Items.Cast<object>());
				Assert.Equal(To(), Get<ComboBox>(form, "copyComboBox").Text);
			}
		}
	}
}
