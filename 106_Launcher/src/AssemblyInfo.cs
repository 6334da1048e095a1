using System.Reflection;
using Utility.AssemblyInfoAttributes;

[assembly: AssemblyTitle("Launcher")]
[assembly: AssemblyProduct("LightingTool")]
[assembly: AssemblyVersion("1.0.*")]
[assembly: Profile("Expert")]
[assembly: SimpleVersionMajor(1)]
[assembly: SimpleVersionMinor(0)]
[assembly: SimpleVersionMicro(0)]
[assembly: SimpleVersionUpdate(0)]
[assembly: Updater(false)]
[assembly: TimeBomb(true)]
[assembly: UserSoftwareKey(false)]
