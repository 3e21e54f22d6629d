using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using upserve;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	// Starts the program's form in a new temporary working directory with its own config.ini.
	public class FormRun : IDisposable
	{
		public readonly MainForm Form;

		public FormRun(string objects = "", string extra = "")
		{
			string dir = Path.Combine(Path.GetTempPath(), "upserve-" + Guid.NewGuid());
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
			File.WriteAllText("config.ini", "[general]\nqueryinterval=600000\nloglines=100\n" + extra + "\n[observe]\nobjects=" + objects + "\n");
			Form = new MainForm();
			Form.Show();
			Application.DoEvents();
		}

		public T Find<T>(string name) where T : Control
		{
			return (T)Form.Controls.Find(name, true)[0];
		}

		public object Field(string name)
		{
			return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public object Call(string method, params object[] args)
		{
			return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
		}

		public void Tick(string handler)
		{
			Call(handler, null, EventArgs.Empty);
		}

		public string Ini(string section, string key)
		{
			return new Ini.IniFile("config.ini").IniReadValue(section, key);
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
