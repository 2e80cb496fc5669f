/*
 * Checks the source file list: listing a folder with its columns, adding subfolder files, emptying
 * on a missing folder, the list menu's tick commands, dropped files and the image preview. Each
 * test makes its files in the temporary folder and reads the private controls through reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace mvFile.Tests
{
	public class SourceTests : FormTest
	{
		[Fact]
		public void AFolderListsItsFilesAndTheSubfolderBoxAddsTheirs()
		{
			MakeFile("a.jpg", 1500, new DateTime(2021, 11, 20, 15, 4, 5));
			MakeFile("b.txt", 0, new DateTime(2020, 3, 5));
			MakeFile(Path.Combine("sub", "c.png"), 2048, new DateTime(2022, 1, 1));
			using (Form1 form = Start())
			{
				ListView list = Get<ListView>(form, "originalFileList");
				Get<ComboBox>(form, "originalComboBox").Text = dir;

				Assert.Equal(2, list.Items.Count);
				// Columns are name, size, write time, extension and folder; 1500 bytes, about 1.46
				// KB, shows as 2 KB, so a partial kilobyte counts up, while 0 bytes shows 0 KB.
				Assert.Equal(new[] { "a.jpg", "2 KB", "2021/11/20 15:04:05", "jpg", dir }, Item(list, "a.jpg").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
				Assert.Equal("0 KB", Item(list, "b.txt").SubItems[1].Text);
				Assert.All(list.Items.Cast<ListViewItem>(), item => Assert.True(item.Checked));

				// Each top-folder file stays listed once.
				Get<CheckBox>(form, "subFolderCheckBox").Checked = true;
				Assert.Equal(new[] { "a.jpg", "b.txt", "c.png" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
				// The folder column gives a subfolder file its own folder rather than the listed
				// one.
				Assert.Equal(Path.Combine(dir, "sub"), Item(list, "c.png").SubItems[4].Text);

				Get<ComboBox>(form, "originalComboBox").Text = Path.Combine(dir, "none");
				// A folder that does not exist empties the list instead of keeping the old files.
				Assert.Empty(list.Items);
			}
		}

		[Fact]
		public void TheListMenuSelectsAllClearsAllAndSelectsAnExtension()
		{
			MakeFile("a.jpg", 1, DateTime.Now);
			MakeFile("b.jpg", 1, DateTime.Now);
			MakeFile("c.txt", 1, DateTime.Now);
			using (Form1 form = Start())
			{
				ListView list = Get<ListView>(form, "originalFileList");
				Get<ComboBox>(form, "originalComboBox").Text = dir;

				Get<ToolStripMenuItem>(form, "全て解除ToolStripMenuItem").PerformClick();
				Assert.All(list.Items.Cast<ListViewItem>(), item => Assert.False(item.Checked));

				Item(list, "a.jpg").Selected = true;
				// A right mouse-up with a.jpg selected sets the extension item's caption from the
				// selected file's extension before the item is clicked.
				Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				ToolStripMenuItem extension = Get<ToolStripMenuItem>(form, "拡張子を選択EToolStripMenuItem");
				Assert.Equal("拡張子\"jpg\"のファイルを選択", extension.Text);
				extension.PerformClick();
				// The extension item ticks the files sharing the selected file's extension, here
				// both jpg files, and leaves c.txt unticked.
				Assert.Equal(new[] { "a.jpg", "b.jpg" }, list.CheckedItems.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));

				Get<ToolStripMenuItem>(form, "全て選択CToolStripMenuItem").PerformClick();
				Assert.Equal(3, list.CheckedItems.Count);
			}
		}

		[Fact]
		public void DroppedFilesAreAddedToTheList()
		{
			string file = MakeFile("a.jpg", 1, DateTime.Now);
			using (Form1 form = Start())
			{
				ListView list = Get<ListView>(form, "originalFileList");
				// One path exists and one does not; only the existing file is listed, with its
				// folder and a tick.
				DataObject data = new DataObject(DataFormats.FileDrop, new string[] { file, Path.Combine(dir, "none.jpg") });
				Raise(list, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

				Assert.Single(list.Items);
				Assert.Equal(dir, list.Items[0].SubItems[4].Text);
				Assert.True(list.Items[0].Checked);
			}
		}

		[Fact]
		public void SelectingAnImagePreviewsIt()
		{
			// The test deletes name.png.mf and name.txt.mf from the Templates folder at the end,
			// so the folder is made to exist first and a GUID name keeps those files apart from
			// others.
			string templates = Environment.GetFolderPath(Environment.SpecialFolder.Templates);
			Directory.CreateDirectory(templates);
			string name = Guid.NewGuid().ToString("N");
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.Save(Path.Combine(dir, name + ".png"));
			}
			MakeFile(name + ".txt", 10, DateTime.Now);
			using (Form1 form = Start())
			{
				ListView list = Get<ListView>(form, "originalFileList");
				PictureBox preview = Get<PictureBox>(form, "selectPicture");
				Get<ComboBox>(form, "originalComboBox").Text = dir;

				Item(list, name + ".png").Selected = true;
				Raise(list, "OnClick", EventArgs.Empty);
				Assert.Equal(new Size(40, 30), preview.Image.Size);

				Item(list, name + ".txt").Selected = true;
				Raise(list, "OnClick", EventArgs.Empty);
				// Selecting a file that is not an image clears the preview.
				Assert.Null(preview.Image);

				Item(list, name + ".png").Selected = true;
				Raise(list, "OnClick", EventArgs.Empty);
				Get<CheckBox>(form, "previewCheckBox").Checked = false;
				// Unticking the preview box clears an image that is already shown.
				Assert.Null(preview.Image);
			}
			File.Delete(Path.Combine(templates, name + ".png.mf"));
			File.Delete(Path.Combine(templates, name + ".txt.mf"));
		}
	}
}
