using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

		// libgdiplus opens and closes an X connection as it starts, and Xvfb often resets a
		// connection opened right after that one closes, as WinForms' first one would be.
		static FormRun()
		{
			new System.Drawing.Bitmap(1, 1).Dispose();
			Thread.Sleep(200);
		}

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

		// Runs one QueryTimer tick and waits for the node test it starts, handling the grid and log
		// changes that it hands to this thread meanwhile.
		public void QueryTick()
		{
			Tick("QueryTimer_Tick");
			while (!((Thread)Field("thread")).Join(10)) Application.DoEvents();
		}

		// A started listener on a free port of 127.0.0.1; connects to it succeed.
		public static TcpListener Listen()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			return listener;
		}

		// A port nothing listens on.
		public static int ClosedPort()
		{
			TcpListener listener = Listen();
			int port = Port(listener);
			listener.Stop();
			return port;
		}

		public static int Port(TcpListener listener)
		{
			return ((IPEndPoint)listener.LocalEndpoint).Port;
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
