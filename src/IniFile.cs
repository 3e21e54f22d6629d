using System;
using System.Collections.Generic;
using System.IO;

namespace Ini
{
	/// <summary>
	/// Reads and writes the keys of an ini file ("[section]" lines followed by "key=value" lines)
	/// in managed code. Everything after the first '=' is the value, ';' included.
	/// </summary>
	public class IniFile
	{
		public string path;

		public IniFile(string INIPath)
		{
			path = INIPath;
		}

		public void IniWriteValue(string Section, string Key, string Value)
		{
			List<string> lines = new List<string>();
			if( File.Exists(path) ) lines.AddRange(File.ReadAllLines(path));
			int end;
			int at = Find(lines, Section, Key, out end);
			if( at >= 0 ) lines[at] = Key + "=" + Value;
			else if( end >= 0 ) lines.Insert(end, Key + "=" + Value);
			else
			{
				lines.Add("[" + Section + "]");
				lines.Add(Key + "=" + Value);
			}
			File.WriteAllLines(path, lines.ToArray());
		}

		public string IniReadValue(string Section, string Key)
		{
			if( !File.Exists(path) ) return "";
			List<string> lines = new List<string>(File.ReadAllLines(path));
			int end;
			int at = Find(lines, Section, Key, out end);
			if( at < 0 ) return "";
			return lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
		}

		// Returns the line of the key in the section, or -1. end is the line after the section's
		// last non-empty line, or -1 when the section is missing.
		private int Find(List<string> lines, string section, string key, out int end)
		{
			end = -1;
			bool inSection = false;
			for(int i=0;i<lines.Count;i++)
			{
				string line = lines[i].Trim();
				if( line.StartsWith("[") )
				{
					if( inSection ) return -1;
					inSection = string.Equals(line.Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase);
					if( inSection ) end = i + 1;
				}
				else if( inSection && line != "" )
				{
					end = i + 1;
					int eq = line.IndexOf('=');
					if( eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase) ) return i;
				}
			}
			return -1;
		}
	}
}
