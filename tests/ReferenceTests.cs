/*
 * Checks the references tab. Entries are added as address:port, checked entries are removed, and
 * the rest are saved to the references key. The test button reports on each entry and sums up the
 * result in a link that hides the report when clicked.
 */
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace tests
{
	public class ReferenceTests
	{
		[Fact]
		public void AddRemoveCheckedAndSaveTheReferences()
		{
			using (FormRun run = new FormRun())
			{
				run.Find<TabControl>("tabs").SelectedIndex = 1;
				TextBox address = run.Find<TextBox>("ReferenceAddress"), port = run.Find<TextBox>("referencePort");
				Button add = run.Find<Button>("addReference");
				CheckedListBox list = run.Find<CheckedListBox>("referenceList");
				address.Text = "one.example.org"; port.Text = "80"; add.PerformClick();
				address.Text = "two.example.org"; port.Text = "443"; add.PerformClick();
				// Only the address changes on this add, and the list afterwards holds just the
				// first two entries.
				address.Text = "three.example.org"; add.PerformClick();
				Assert.Equal(new[] { "one.example.org:80", "two.example.org:443" }, list.Items.Cast<string>());
				list.SetItemChecked(0, true);
				run.Find<Button>("removeReference").PerformClick();
				run.Find<Button>("saveRef").PerformClick();
				// Each saved entry ends in '|'.
				Assert.Equal("two.example.org:443|", run.Ini("general", "references"));
			}
		}

		[Fact]
		public void TestReferencesReportsEachEntryAndTheSummaryLinkHidesTheReport()
		{
			TcpListener listener = FormRun.Listen();
			try
			{
				string open = FormRun.Port(listener).ToString(), closed = FormRun.ClosedPort().ToString();
				// These references go under [general]: one reachable, one refused and one without
				// a colon.
				using (FormRun run = new FormRun("", "references=127.0.0.1:" + open + "|127.0.0.1:" + closed + "|nocolon|"))
				{
					run.Find<TabControl>("tabs").SelectedIndex = 1;
					run.Find<Button>("testRef").PerformClick();
					TextBox report = run.Find<TextBox>("refLog");
					Assert.Contains("Successfully Tested Node 127.0.0.1 on port " + open, report.Text);
					Assert.Contains("Error on Node 127.0.0.1 on port " + closed, report.Text);
					Assert.Contains("Unable to test nocolon [Malformed address / port entry]", report.Text);
					LinkLabel summary = run.Find<LinkLabel>("testResume");
					Assert.Equal("Some reference nodes where unreacheable", summary.Text);
					// The handler is called directly, with a null sender and null arguments.
					run.Call("testResume_LinkClicked", null, null);
					Assert.False(report.Visible);
					Assert.False(summary.Visible);
				}
			}
			finally { listener.Stop(); }
		}
	}
}
