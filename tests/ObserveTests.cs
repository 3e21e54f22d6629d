/*
 * Checks the observed-objects grid. Removing or editing rows rewrites the objects key as
 * name;address;ports entries, each ending in '|'. Each query tick tests the object with the lowest
 * QOrder, starting from the bottom row among equal counts, and writes its status back on the
 * form's thread. Pausing and the one-minute auto resume are checked through the query timer and
 * the header text.
 */
using System.Data;
using System.Net.Sockets;
using System.Windows.Forms;
using upserve;
using Xunit;

namespace tests
{
	public class ObserveTests
	{
		[Fact]
		public void RemoveSelectedDropsTheSelectedObjectFromGridAndConfig()
		{
			using (FormRun run = new FormRun("a;127.0.0.1;80|b;127.0.0.2;81|c;127.0.0.3;82|"))
			{
				DataGrid grid = run.Find<DataGrid>("dataGrid1");
				// Row 1 is b, the middle entry, so a and c stay in order.
				grid.Select(1);
				run.Find<Button>("RemSelected").PerformClick();
				DataTable table = (DataTable)grid.DataSource;
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal("c", table.Rows[1]["Object Name"]);
				Assert.Equal("a;127.0.0.1;80|c;127.0.0.3;82|", run.Ini("observe", "objects"));
			}
		}

		[Fact]
		public void EditedObjectsAreSavedWhenTheCellChangesAndListedAgain()
		{
			using (FormRun run = new FormRun("a;127.0.0.1;80|"))
			{
				DataGrid grid = run.Find<DataGrid>("dataGrid1");
				grid[0, 0] = "renamed";
				((DataTable)grid.DataSource).Rows.Add("new", "127.0.0.9", "22");
				// Moving the current cell commits the edit and saves both rows to config.ini.
				grid.CurrentCell = new DataGridCell(1, 1);
				Assert.Equal("renamed;127.0.0.1;80|new;127.0.0.9;22|", run.Ini("observe", "objects"));
				// A second form reads the same config.ini from the working directory that FormRun
				// set.
				using (MainForm again = new MainForm())
				{
					again.Show();
					DataTable table = (DataTable)((DataGrid)again.Controls.Find("dataGrid1", true)[0]).DataSource;
					Assert.Equal("new", table.Rows[1]["Object Name"]);
				}
			}
		}

		[Fact]
		public void EachTickTestsTheLeastQueriedObjectAndShowsItsStatus()
		{
			TcpListener listener = FormRun.Listen();
			try
			{
				string open = FormRun.Port(listener).ToString(), closed = FormRun.ClosedPort().ToString();
				// The six objects cover an open port, a mixed list, a closed port, a non-numeric
				// port, a zero port and a word inside a list.
				string objects = "up;127.0.0.1;" + open + "|partly;127.0.0.1;" + open + "," + closed + "|down;127.0.0.1;" + closed + "|bad;127.0.0.1;x|none;127.0.0.1;0,80|word;127.0.0.1;x,80|";
				using (FormRun run = new FormRun(objects))
				{
					DataTable table = (DataTable)run.Find<DataGrid>("dataGrid1").DataSource;
					// The node test's thread hands its changes of the grid to the form's thread.
					bool offThread = false;
					System.Threading.Thread formThread = System.Threading.Thread.CurrentThread;
					table.ColumnChanged += (sender, e) => offThread |= System.Threading.Thread.CurrentThread != formThread;
					string[] expected = { "ERROR [No Port]", "ERROR [No Port]", "MALFORMED PORT STRING", "SERVER DOWN", "FAILED [Port " + closed + "]", "Success" };
					// Every QOrder starts at 0, so tick 0 tests the last row (word) and each later
					// tick tests the row above it: row = 5 - tick.
					for (int tick = 0; tick < 6; tick++)
					{
						// A tick while a node test runs starts no other one.
						run.Tick("QueryTimer_Tick");
						run.QueryTick();
						int row = 5 - tick;
						Assert.Equal(expected[tick], table.Rows[row]["Status"]);
						Assert.Equal(1, table.Rows[row]["QOrder"]);
						// The row above is still untested, which is why it is picked next.
						if (row > 0) Assert.Equal(0, table.Rows[row - 1]["QOrder"]);
					}
					Assert.EndsWith("ms", (string)table.Rows[0]["Latency"]);
					Assert.NotEqual("Never", table.Rows[0]["Last Query"]);
					// Every grid change arrived on the form thread.
					Assert.False(offThread);
				}
			}
			finally { listener.Stop(); }
		}

		[Fact]
		public void ObjectsBelowTheVisibleRowsAreSavedAndTested()
		{
			string objects = "";
			for (int i = 1; i <= 20; i++) objects += "o" + i + ";127.0.0." + i + ";x|";
			using (FormRun run = new FormRun(objects))
			{
				DataGrid grid = run.Find<DataGrid>("dataGrid1");
				// This makes sure some objects sit below the visible rows.
				Assert.True(grid.VisibleRowCount < 20);
				grid.CurrentCell = new DataGridCell(1, 1);
				Assert.Equal(objects, run.Ini("observe", "objects"));
				DataTable table = (DataTable)grid.DataSource;
				// Only row 19 keeps QOrder 0, so the tick has to test it.
				for (int i = 0; i < 19; i++) table.Rows[i]["QOrder"] = 1;
				run.QueryTick();
				Assert.Equal("MALFORMED PORT STRING", table.Rows[19]["Status"]);
			}
		}

		[Fact]
		public void PauseStopsTheMonitorUntilResumedByHandOrAfterAMinute()
		{
			using (FormRun run = new FormRun())
			{
				Timer query = (Timer)run.Field("QueryTimer");
				Button pause = run.Find<Button>("PauseTest");
				Label header = run.Find<Label>("HeaderLabel");
				pause.PerformClick();
				Assert.False(query.Enabled);
				Assert.Equal("Observed Objects (paused)", header.Text);
				pause.PerformClick();
				Assert.True(query.Enabled);
				Assert.Equal("Observed Objects", header.Text);

				pause.PerformClick();
				// The first auto-resume tick counts 60 down to 59.
				run.Tick("AutoResume_Tick");
				Assert.Equal("Resuming Monitor in 59 Seconds", run.Find<Label>("StatusLabel").Text);
				// After 60 ticks the monitor is still paused; the 61st tick resumes it.
				for (int tick = 1; tick < 60; tick++) run.Tick("AutoResume_Tick");
				Assert.False(query.Enabled);
				run.Tick("AutoResume_Tick");
				Assert.True(query.Enabled);
			}
		}
	}
}
