// Stand-in for the privileges/licence library; see PrivilegesWin32.csproj.
using System.Collections.Generic;

namespace PrivilegesWin32
{
	/// <summary>
	/// The library's calls that the features handler makes. Features and operations are the
	/// numbers of the caller's enums. Without a licence every check is refused.
	/// </summary>
	public static class PrivilegesHandler
	{
		private static readonly object Sync = new object();
		private static readonly HashSet<KeyValuePair<int, int>> Granted = new HashSet<KeyValuePair<int, int>>();
		private static bool _debugLicense;

		/// <summary>True when the operation is granted on the feature.</summary>
		public static bool OperationAllowedOnFeatureWin32(int feature, int operation)
		{
			lock (Sync)
			{
				return _debugLicense || Granted.Contains(new KeyValuePair<int, int>(feature, operation));
			}
		}

		/// <summary>A feature is shown when any operation on it is granted.</summary>
		public static bool ShowAllowedOnFeatureWin32(int feature)
		{
			lock (Sync)
			{
				if (_debugLicense)
				{
					return true;
				}

				foreach (var grant in Granted)
				{
					if (grant.Key == feature)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>Grants one operation on one feature.</summary>
		public static void DebugAddOperationOnFeatureWin32(int operation, int feature)
		{
			lock (Sync)
			{
				Granted.Add(new KeyValuePair<int, int>(feature, operation));
			}
		}

		/// <summary>Activates the debug licence, which grants every operation on every feature.</summary>
		public static void DebugActivateWin32()
		{
			lock (Sync)
			{
				_debugLicense = true;
			}
		}

		/// <summary>Drops the licence and every grant.</summary>
		public static void DisposeLicense()
		{
			lock (Sync)
			{
				_debugLicense = false;
				Granted.Clear();
			}
		}
	}
}
