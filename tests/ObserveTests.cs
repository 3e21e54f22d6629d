using System.Data;
using System.Windows.Forms;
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
				grid.Select(1);
				run.Find<Button>("RemSelected").PerformClick();
				DataTable table = (DataTable)grid.DataSource;
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal("c", table.Rows[1]["Object Name"]);
				Assert.Equal("a;127.0.0.1;80|c;127.0.0.3;82|", run.Ini("observe", "objects"));
			}
		}
	}
}
