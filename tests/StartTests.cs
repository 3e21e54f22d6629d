using System.Data;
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
				Assert.Equal("5432", table.Rows[1]["Ports"]);
				Assert.Equal("Never", table.Rows[1]["Last Query"]);
				Assert.Equal("N/A", table.Rows[0]["Status"]);
				Assert.Contains(run.Find<ListBox>("log").Items.Cast<object>(), item => item.ToString().EndsWith("Application Started"));
				Assert.True(run.Find<LinkLabel>("demoLabel").Visible);
			}
		}
	}
}
