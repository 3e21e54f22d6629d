/*
 * Drives the log through the pause button, which adds one log line per click. Through it the test
 * checks the line limit, clearing, and writing to either a single file or a file named from the
 * date.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace tests
{
	public class LogTests
	{
		[Fact]
		public void LogKeepsItsLimitClearsAndWritesToTheChosenFile()
		{
			using (FormRun run = new FormRun())
			{
				TabControl tabs = run.Find<TabControl>("tabs");
				ListBox log = run.Find<ListBox>("log");
				Button pause = run.Find<Button>("PauseTest");
				run.Find<TextBox>("LogLines").Text = "3";
				// Six clicks pause and resume three times, which leaves the monitor running.
				for (int i = 0; i < 6; i++) pause.PerformClick();
				Assert.InRange(log.Items.Count, 1, 3);
				// A limit that is not a whole number leaves the default, and logging goes on.
				int count = log.Items.Count;
				run.Find<TextBox>("LogLines").Text = "3 lines";
				pause.PerformClick();
				pause.PerformClick();
				Assert.Equal(count + 2, log.Items.Count);
				tabs.SelectedIndex = 2;
				run.Find<Button>("ClearLogsButton").PerformClick();
				Assert.Empty(log.Items);

				tabs.SelectedIndex = 0;
				run.Find<CheckBox>("ckLogToFile").Checked = true;
				run.Find<RadioButton>("radioSingleLog").Checked = true;
				// This ninth click pauses the monitor, so the single file gets "Monitor paused".
				// The tenth click resumes it.
				pause.PerformClick();
				Assert.Contains("Monitor paused", File.ReadAllText("upserve.log"));
				run.Find<RadioButton>("radioSplitLog").Checked = true;
				pause.PerformClick();
				Assert.Contains("Monitor resumed", File.ReadAllText(DateTime.Now.Date.Ticks + ".log"));
			}
		}
	}
}
