/*
 * Checks that the destination tree follows the copy folder and pattern: one nested node per
 * slash-separated segment, only the root for a pattern with a brace, and a disabled pattern box
 * and tree once folder making is unticked.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace mvFile.Tests
{
	public class DestinationTests : FormTest
	{
		[Fact]
		public void TheTreeShowsOneNestedFolderPerPatternSegment()
		{
			using (Form1 form = Start())
			{
				TreeView tree = Get<TreeView>(form, "folderTreeView");
				Get<ComboBox>(form, "copyComboBox").Text = dir;
				Get<ComboBox>(form, "folderComboBox").Text = "ex/yyyy/MM";

				TreeNode root = tree.Nodes[0];
				Assert.Single(tree.Nodes);
				Assert.Equal(dir, root.Text);
				Assert.Equal("jpg", root.Nodes[0].Text);
				// Year and month nodes are compared with today's date in the same format, so the
				// result holds whenever the test runs.
				Assert.Equal(DateTime.Now.ToString("yyyy"), root.Nodes[0].Nodes[0].Text);
				Assert.Equal(DateTime.Now.ToString("MM"), root.Nodes[0].Nodes[0].Nodes[0].Text);
				Assert.Single(root.Nodes);
				Assert.Empty(root.Nodes[0].Nodes[0].Nodes[0].Nodes);

				// A pattern that is not a format, as while a brace is typed, shows the root alone.
				Get<ComboBox>(form, "folderComboBox").Text = "{yyyy}/MM";
				Assert.Empty(tree.Nodes[0].Nodes);

				Get<CheckBox>(form, "folderCheckBox").Checked = false;
				Assert.False(Get<ComboBox>(form, "folderComboBox").Enabled);
				Assert.False(tree.Enabled);
			}
		}
	}
}
