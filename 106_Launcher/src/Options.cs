using System;
using ActivitiesExecutor;
using CommLayerInterface;
using WorkflowActivities.Storage;

namespace Launcher
{
	/// <summary>
	/// The command line of one run.
	/// </summary>
	internal sealed class Options
	{
		public CommType Protocol { get; private set; }

		public string WorkflowFile { get; private set; }

		public string FeatureFile { get; private set; }

		public string ScheduleFile { get; private set; }

		public bool IdentifyOnly { get; private set; }

		public string Flow { get; private set; } = "cli";

		public string Language { get; private set; } = "en-US";

		public string Action { get; private set; }

		public int? Aoc { get; private set; }

		public int? LightLevel { get; private set; }

		public ExecutionDone ExecutionDone { get; private set; } = ExecutionDone.Finished;

		public DeviceConfigurationMode ConfigurationMode { get; private set; }

		public static Options Parse(string[] args)
		{
			var options = new Options();
			bool protocolGiven = false;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--protocol":
						string protocol = Value(args, ref i);
						if (protocol == "dali") options.Protocol = CommType.DALI;
						else if (protocol == "nfc") options.Protocol = CommType.NFC;
						else throw new ArgumentException($"Unknown protocol '{protocol}'.");
						protocolGiven = true;
						break;
					case "--workflow": options.WorkflowFile = Value(args, ref i); break;
					case "--file": options.FeatureFile = Value(args, ref i); break;
					case "--schedule": options.ScheduleFile = Value(args, ref i); break;
					case "--identify-only": options.IdentifyOnly = true; break;
					case "--language": options.Language = Value(args, ref i); break;
					case "--flow":
						options.Flow = Value(args, ref i);
						if (options.Flow != "cli" && options.Flow != "line" && options.Flow != "basic" && options.Flow != "express")
							throw new ArgumentException($"Unknown flow '{options.Flow}'.");
						break;
					case "--action": options.Action = Value(args, ref i); break;
					case "--aoc": options.Aoc = Number(args, ref i); break;
					case "--light-level": options.LightLevel = Number(args, ref i); break;
					case "--execution-done": options.ExecutionDone = Name<ExecutionDone>(args, ref i); break;
					case "--configuration-mode": options.ConfigurationMode = Name<DeviceConfigurationMode>(args, ref i); break;
					default: throw new ArgumentException($"Unknown option '{args[i]}'.");
				}
			}

			if (!protocolGiven) throw new ArgumentException("--protocol is required.");
			string[] actions = options.Flow == "basic" ? new[] { "preparation", "start", "read" }
				: options.Flow == "express" ? new[] { "initialize", "preparation", "start", "read" } : null;
			if (actions != null && Array.IndexOf(actions, options.Action) < 0)
				throw new ArgumentException($"The {options.Flow} flow has no action '{options.Action}'.");
			return options;
		}

		private static int Number(string[] args, ref int i)
		{
			string value = Value(args, ref i);
			if (!int.TryParse(value, out int number)) throw new ArgumentException($"{args[i - 1]} needs a number, not '{value}'.");
			return number;
		}

		private static T Name<T>(string[] args, ref int i) where T : struct
		{
			string value = Value(args, ref i);
			if (!Enum.TryParse(value, out T name) || !Enum.IsDefined(typeof(T), name))
				throw new ArgumentException($"{args[i - 1]} takes one of {string.Join(", ", Enum.GetNames(typeof(T)))}, not '{value}'.");
			return name;
		}

		private static string Value(string[] args, ref int i)
		{
			if (i + 1 >= args.Length) throw new ArgumentException($"{args[i]} needs a value.");
			return args[++i];
		}
	}
}
