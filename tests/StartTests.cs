/*
 * Checks what a fresh start offers and that closing the form saves its settings for the next
 * start. The pattern list, default pattern and version label are read from a start with no saved
 * settings.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace mvFile.Tests
{
	public class StartTests : FormTest
	{
		[Fact]
		public void LoadOffersThePatternsAndTheVersion()
		{
			using (Form1 form = Start())
			{
				ComboBox folderComboBox = Get<ComboBox>(form, "folderComboBox");
				Assert.Equal(new object[] { "yyyy/MM", "yyyy/MM/dd", "yyyy年", "yyyy年/MM月", "yyyy年/MM月/dd日", "ex/yyyy/MM", "ex/yyyy年/MM月" }, folderComboBox.Items.Cast<object>());
				Assert.Equal("yyyy/MM", folderComboBox.Text);
				Assert.Equal("Version 1.0.0", Get<Label>(form, "VersionLabel").Text);
			}
		}

		[Fact]
		public void ClosingSavesTheSettingsAndTheNextStartRestoresThem()
		{
			using (Form1 form = Start())
			{
				Get<CheckBox>(form, "previewCheckBox").Checked = false;
				Get<RadioButton>(form, "radioMove").Checked = true;
				Get<CheckBox>(form, "folderCheckBox").Checked = false;
				// This pattern is not among the built-in ones, so the next start must add it.
				Get<ComboBox>(form, "folderComboBox").Text = "yyyy-MM";
				form.Close();
			}
			using (Form1 form = Start())
			{
				Assert.False(Get<CheckBox>(form, "previewCheckBox").Checked);
				Assert.True(Get<RadioButton>(form, "radioMove").Checked);
				Assert.False(Get<CheckBox>(form, "folderCheckBox").Checked);
				ComboBox folderComboBox = Get<ComboBox>(form, "folderComboBox");
				Assert.Equal("yyyy-MM", folderComboBox.Text);
				// Seven built-in patterns plus the saved yyyy-MM make eight, so a typed pattern is
				// kept in the list.
				Assert.Equal(8, folderComboBox.Items.Count);
			}
		}
	}
}
