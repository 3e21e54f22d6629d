/*
 * Checks mail alerts for a node that fails its test. A local SMTP listener on port 25 records each
 * message, and a config with two pipe-separated addresses and highdown_email=1 drives the sends.
 * Each test runs one or more query ticks before it inspects the mail or the log. Tests that start
 * a listener stop it in finally, so port 25 is free for the next test.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace tests
{
	public class AlertTests
	{
		// An SMTP server on 127.0.0.1:25 that keeps each delivered message with its recipient. Like
		// strict servers, it refuses a client that talks before the greeting.
		class SmtpListener
		{
			/// <summary>
			/// Each entry is the RCPT TO line, a newline, then the body lines, each ending in "\n".
			/// Serve adds entries under a lock on this list.
			/// </summary>
			public readonly List<string> Messages = new List<string>();
			readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 25);

			public SmtpListener()
			{
				listener.Start();
				// The thread is a background one, so a listener left running does not keep the
				// process alive. Stop ends the loop by making AcceptTcpClient throw
				// SocketException, which Serve catches.
				new Thread(Serve) { IsBackground = true }.Start();
			}

			void Serve()
			{
				try
				{
					while (true)
						using (TcpClient client = listener.AcceptTcpClient())
						{
							NetworkStream stream = client.GetStream();
							StreamReader reader = new StreamReader(stream);
							StreamWriter writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
							// A client that sends anything within these 200 ms gets 554, and the
							// using block drops it.
							Thread.Sleep(200);
							if (stream.DataAvailable) { writer.WriteLine("554 early talker"); continue; }
							writer.WriteLine("220 ready");
							string line, recipient = "", message = null;
							while ((line = reader.ReadLine()) != null)
							{
								// While message is non-null the client is inside DATA, so every
								// line up to a lone "." is body.
								if (message != null && line != ".") { message += line + "\n"; continue; }
								// The "." ends the body. The entry is stored, and the shared "250
								// ok" below answers it.
								if (message != null) { lock (Messages) Messages.Add(recipient + "\n" + message); message = null; }
								else if (line.StartsWith("RCPT TO:")) recipient = line;
								else if (line.StartsWith("DATA")) { message = ""; writer.WriteLine("354 go on"); continue; }
								else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
								writer.WriteLine("250 ok");
							}
						}
				}
				catch (SocketException) { }
				catch (IOException) { }
			}

			public void Stop()
			{
				listener.Stop();
			}
		}

		static string Config(string extra)
		{
			// FormRun inserts this text after its [general] keys, so the extra text ends up in the
			// [notification] section.
			return "[email]\nsmtp=127.0.0.1\nfrom=monitor@example.org\n[notification]\nemail=a@example.org|b@example.org\nhighdown_email=1\n" + extra;
		}

		[Fact]
		public void DownNodeMailsEachAddress()
		{
			SmtpListener smtp = new SmtpListener();
			try
			{
				// The single object uses a port nothing listens on, so the tick finds it down.
				using (FormRun run = new FormRun("gone;127.0.0.1;" + FormRun.ClosedPort() + "|", Config("")))
				{
					run.QueryTick();
					Assert.Equal(2, smtp.Messages.Count);
					Assert.Contains("RCPT TO: <a@example.org>", smtp.Messages[0]);
					Assert.Contains("RCPT TO: <b@example.org>", smtp.Messages[1]);
					Assert.Contains("Server gone went down", smtp.Messages[1]);
				}
			}
			finally { smtp.Stop(); }
		}

		[Fact]
		public void AnUnreachableMailServerIsLoggedAndMonitoringGoesOn()
		{
			using (FormRun run = new FormRun("gone;127.0.0.1;" + FormRun.ClosedPort() + "|", Config("")))
			{
				run.QueryTick();
				ListBox log = run.Find<ListBox>("log");
				// Nothing listens on port 25, so each of the two addresses fails and logs one
				// error.
				Assert.Equal(2, log.Items.Cast<string>().Count(line => line.Contains("Error sending mail")));
				run.QueryTick();
				// QOrder counts the ticks that tested the object. A value of 2 after two ticks
				// shows that the failed mail did not stop monitoring.
				Assert.Equal(2, ((DataTable)run.Find<DataGrid>("dataGrid1").DataSource).Rows[0]["QOrder"]);

				// A server that hangs up at once makes the writes fail.
				TcpListener closing = new TcpListener(IPAddress.Loopback, 25);
				closing.Start();
				new Thread(() => { try { while (true) closing.AcceptTcpClient().Close(); } catch (SocketException) { } }) { IsBackground = true }.Start();
				try { run.QueryTick(); }
				finally { closing.Stop(); }
				// The third tick again logs one error per address: 2 + 2 + 2 = 6, this time from
				// failed writes rather than a refused connection.
				Assert.Equal(6, log.Items.Cast<string>().Count(line => line.Contains("Error sending mail")));
			}
		}

		[Fact]
		public void NothingIsSentWhenNoReferenceAnswers()
		{
			SmtpListener smtp = new SmtpListener();
			try
			{
				// test_references=1 is set while no references are configured, so no mail goes out
				// about the down node.
				using (FormRun run = new FormRun("gone;127.0.0.1;" + FormRun.ClosedPort() + "|", Config("test_references=1\n")))
				{
					run.QueryTick();
					Assert.Empty(smtp.Messages);
				}
			}
			finally { smtp.Stop(); }
		}
	}
}
