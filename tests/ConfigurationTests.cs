using System.Windows.Forms;
using Xunit;

namespace tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void SaveWritesTheChangedSettingsWhileRunning()
		{
			using (FormRun run = new FormRun())
			{
				run.Find<TabControl>("tabs").SelectedIndex = 3;
				run.Find<CheckBox>("partlyDownEmail").Checked = true;
				run.Find<TextBox>("smtpserver").Text = "mail.example.org";
				run.Find<Button>("SaveConfig").PerformClick();
				Assert.Equal("1", run.Ini("notification", "lowdown_email"));
				Assert.Equal("mail.example.org", run.Ini("email", "smtp"));
			}
		}
	}
}
