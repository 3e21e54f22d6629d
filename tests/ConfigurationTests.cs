using System.Windows.Forms;
using upserve;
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
				// Two addresses as typed under Mono, where Enter gives a lone "\n".
				run.Find<TextBox>("emailadd").Text = "a@example.org\nb@example.org";
				run.Find<Button>("SaveConfig").PerformClick();
				Assert.Equal("1", run.Ini("notification", "lowdown_email"));
				Assert.Equal("mail.example.org", run.Ini("email", "smtp"));
				Assert.Equal("a@example.org|b@example.org", run.Ini("notification", "email"));
				using (MainForm again = new MainForm())
				{
					again.Show();
					Application.DoEvents();
					Assert.Equal("a@example.org\r\nb@example.org", again.Controls.Find("emailadd", true)[0].Text);
				}
			}
		}

		[Fact]
		public void HidingAndShowingTheTaskbarButtonKeepsTheLoadedReferences()
		{
			using (FormRun run = new FormRun("", "references=127.0.0.1:18080|"))
			{
				// As MainForm_Deactivate and MainForm_Activated do; Mono recreates the window for it.
				run.Form.ShowInTaskbar = false;
				run.Form.ShowInTaskbar = true;
				Application.DoEvents();
				Assert.Single(run.Find<CheckedListBox>("referenceList").Items);
			}
		}

		[Fact]
		public void TreeShowsOnlyTheChosenPanelAndIntervalAndClosingAreSaved()
		{
			using (FormRun run = new FormRun())
			{
				run.Find<TabControl>("tabs").SelectedIndex = 3;
				TreeView tree = run.Find<TreeView>("configTree");
				tree.SelectedNode = tree.Nodes[1].Nodes[1];
				Assert.True(run.Find<Panel>("email_options").Visible);
				tree.SelectedNode = tree.Nodes[2];
				Assert.True(run.Find<Panel>("logging").Visible);
				Assert.False(run.Find<Panel>("email_options").Visible);

				run.Find<TextBox>("QueryTimerIntervalSetting").Text = "7";
				Assert.Equal(7000, ((Timer)run.Field("QueryTimer")).Interval);
				// Text that is no positive number of seconds keeps the last interval.
				run.Find<TextBox>("QueryTimerIntervalSetting").Text = "0";
				run.Find<TextBox>("QueryTimerIntervalSetting").Text = "7s";
				Assert.Equal(7000, ((Timer)run.Field("QueryTimer")).Interval);
				// Under Mono a tray icon left undisposed at close keeps the process from ending.
				bool iconDisposed = false;
				((System.ComponentModel.Component)run.Field("notifyIcon")).Disposed += (sender, e) => iconDisposed = true;
				run.Form.Close();
				Assert.Equal("7000", run.Ini("general", "queryinterval"));
				Assert.True(iconDisposed);
			}
		}
	}
}
