// Stand-in for IOLab.Generic's logger; see IOLab.Generic.csproj.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("IOLab.Dali")]

namespace IOLab.Generic
{
	/// <summary>Weight of a log message.</summary>
	public enum Severity
	{
		Debug,
		Info,
		Warning,
		Error
	}

	/// <summary>The library's log: every message goes to every sink added.</summary>
	public sealed class Logger
	{
		private readonly List<Action<Severity, string, string>> _sinks = new List<Action<Severity, string, string>>();

		public static Logger Instance { get; } = new Logger();

		public void AddSink(Action<Severity, string, string> sink)
		{
			lock (_sinks)
			{
				_sinks.Add(sink);
			}
		}

		internal void Write(Severity severity, string origin, string message)
		{
			Action<Severity, string, string>[] sinks;
			lock (_sinks)
			{
				sinks = _sinks.ToArray();
			}

			foreach (var sink in sinks)
			{
				sink(severity, origin, message);
			}
		}
	}
}
