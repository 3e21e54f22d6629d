/*
 * Checks what the form does at start and in evaluation mode. The grid lists the config's objects
 * with placeholder status, and a wrong serial keeps the evaluation state. The licensing links
 * start the xdg-open found on PATH, the evaluation closes the form after 3600 ticks, and the tabs
 * set the header text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tests
{
	public class StartTests
	{
		[Fact]
		public void StartListsTheObjectsLogsAndShowsTheEvaluationLabel()
		{
			using (FormRun run = new FormRun("web;127.0.0.1;80|db;127.0.0.1;5432|"))
			{
				DataTable table = (DataTable)run.Find<DataGrid>("dataGrid1").DataSource;
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal("web", table.Rows[0]["Object Name"]);
				// Ports holds the config's port text as written.
				Assert.Equal("5432", table.Rows[1]["Ports"]);
				Assert.Equal("Never", table.Rows[1]["Last Query"]);
				Assert.Equal("N/A", table.Rows[0]["Status"]);
				Assert.Contains(run.Find<ListBox>("log").Items.Cast<object>(), item => item.ToString().EndsWith("Application Started"));
				Assert.True(run.Find<LinkLabel>("demoLabel").Visible);
			}
		}

		[Fact]
		public void WrongSerialKeepsTheEvaluationVersion()
		{
			using (FormRun run = new FormRun("", "license_serial=0123456789ABCDEF0123456789ABCDEF\nlicense_name=Someone\nlicense_email=someone@example.org"))
			{
				Assert.Equal("Evaluation Version", run.Find<Label>("label_regver").Text);
				Assert.True(run.Find<Button>("registerBtn").Enabled);
				Assert.True(((Timer)run.Field("demoTimer")).Enabled);
				// ckSerial takes an email, a name and a serial, in that order, and is called
				// directly here.
				Assert.False((bool)run.Call("ckSerial", "someone@example.org", "Someone", "not a serial"));
			}
		}

		[Fact]
		public void LicensingLinksHandTheUrlToXdgOpenAndKeepRunning()
		{
			string bin = Path.Combine(Path.GetTempPath(), "upserve-bin-" + Guid.NewGuid());
			Directory.CreateDirectory(bin);
			string record = Path.Combine(bin, "opened");
			// A script named xdg-open, in a directory put first on PATH, appends its arguments to
			// a file so the opened URL can be read back.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" >> " + record + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			try
			{
				using (FormRun run = new FormRun())
				{
					run.Call("licenseLink_LinkClicked", null, null);
					run.Call("demoLabel_LinkClicked", null, null);
					// The script runs in its own process, so this polls up to 50 times, 100 ms
					// apart, for both lines.
					for (int wait = 0; wait < 50 && (!File.Exists(record) || File.ReadAllLines(record).Length < 2); wait++) System.Threading.Thread.Sleep(100);
					Assert.Equal(new[] { "http://www.ixneno.com/upserve/licensing.php", "http://www.ixneno.com/upserve/licensing.php" }, File.ReadAllLines(record));
					// Opening the links neither closes nor hides the form.
					Assert.True(run.Form.Visible);
				}
			}
			finally { Environment.SetEnvironmentVariable("PATH", path); }
		}

		[Fact]
		public void EvaluationCountsDownAndClosesAfterAnHour()
		{
			using (FormRun run = new FormRun())
			{
				bool closed = false;
				run.Form.Closed += (sender, e) => closed = true;
				run.Tick("demoTimer_Tick");
				// After one tick, 59 minutes remain.
				Assert.Equal("EVALUATION VERSION - Software will close in 59 minutes", run.Find<LinkLabel>("demoLabel").Text);
				// Ticks 2 to 3599 leave the form open; tick 3600 closes it.
				for (int tick = 2; tick < 3600; tick++) run.Tick("demoTimer_Tick");
				Assert.False(closed);
				run.Tick("demoTimer_Tick");
				Assert.True(closed);
			}
		}

		[Fact]
		public void TabsSetTheHeaderText()
		{
			using (FormRun run = new FormRun())
			{
				TabControl tabs = run.Find<TabControl>("tabs");
				string[] headers = { "References Nodes", "Activity Logs", "System Configurations", "Observed Objects" };
				for (int i = 0; i < 4; i++)
				{
					// The indexes run 1, 2, 3, 0, matching the headers in order.
					tabs.SelectedIndex = (i + 1) % 4;
					Assert.Equal(headers[i], run.Find<Label>("HeaderLabel").Text);
				}
			}
		}
	}
}
