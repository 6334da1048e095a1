using System;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.ComponentModel;

namespace Utility
{
	#region Nested Classes
	public class AbstractControlDescriptionProvider<TAbstract, TBase> : TypeDescriptionProvider
	{
		public AbstractControlDescriptionProvider()
			: base(TypeDescriptor.GetProvider(typeof(TAbstract)))
		{
		}

		public override Type GetReflectionType(Type objectType, object instance)
		{
			if (objectType == typeof(TAbstract))
				return typeof(TBase);

			return base.GetReflectionType(objectType, instance);
		}

		public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
		{
			if (objectType == typeof(TAbstract))
				objectType = typeof(TBase);

			return base.CreateInstance(provider, objectType, argTypes, args);
		}
	}
	#endregion

	public static class AssemblyInfo
	{
		#region Public Static Methods
		#region GetAssemblyLocation
		public static string GetAssemblyLocation()
		{
			return Assembly.GetEntryAssembly().Location;
		}
		#endregion
		#region GetApplicationDataPathWithApplicationSpecificHash
		public static string GetApplicationDataPathWithApplicationSpecificHash()
		{
			string assemblyLocation;
			HashAlgorithm hashAlgorithm;
			byte[] hashValue;
			string applicationDataPath;
			string hashedApplicationName;
			string appDataPathWithAppSpecificHash;

			Assembly assembly = Assembly.GetEntryAssembly();
			assemblyLocation = assembly.Location;
			hashAlgorithm = SHA1.Create();
			if (hashAlgorithm == null)
				return string.Empty;
			hashValue = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(assemblyLocation));
			applicationDataPath = GetApplicationDataPath();
			hashedApplicationName = Conversion.ParseByteArrayToHexString(hashValue);
			appDataPathWithAppSpecificHash = Path.Combine(applicationDataPath, hashedApplicationName);
			if (!Directory.Exists(appDataPathWithAppSpecificHash))
				Directory.CreateDirectory(appDataPathWithAppSpecificHash);

			return appDataPathWithAppSpecificHash;
		}
		#endregion
		#region GetApplicationDataPath
		public static string GetApplicationDataPath()
		{
			string applicationDataPath;
			object[] attribute;
			object[] subProductAttribute;
			string subProduct;

			applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			subProduct = string.Empty;
			if (attribute.Length != 0)
				subProduct += ((AssemblyProductAttribute)attribute[0]).Product;
			subProductAttribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.ProfileAttribute), false);
			if (subProductAttribute.Length != 0)
				subProduct += ("-" + ((Utility.AssemblyInfoAttributes.ProfileAttribute)subProductAttribute[0]).Profile);
			if (subProduct.Length > 0)
			{
				applicationDataPath = Path.Combine(applicationDataPath, subProduct);
				if (!Directory.Exists(applicationDataPath))
					Directory.CreateDirectory(applicationDataPath);
			}
			else
				throw new ApplicationException("Both the AssemblyProduct and Profile attributes are required to exist and be different from null or String.Empty");

			return applicationDataPath;
		}
		#endregion
		#region GetGuid
		public static string GetGuid()
		{
			object[] attribute;

			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), false);
			if (attribute.Length == 1)
				return ((System.Runtime.InteropServices.GuidAttribute)attribute[0]).Value;

			throw new ApplicationException("Guid attribute is required to exist on this application");
		}
		#endregion
		#region GetProductName
		public static string GetProductName()
		{
			object[] attribute;
			string product = string.Empty;

			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			if (attribute.Length != 0)
				product = ((AssemblyProductAttribute)attribute[0]).Product;
			else
				throw new ApplicationException("AssemblyProduct attribute is required to exist on this application");

			return product;
		}
		#endregion
		#region GetApplicationTitle
		public static string GetApplicationTitle()
		{
			object[] attribute;
			string title = string.Empty;

			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			if (attribute.Length != 0)
				title = ((AssemblyTitleAttribute)attribute[0]).Title;
			else
				throw new ApplicationException("AssemblyTitle attribute is required to exist on this application");

			return title;
		}
		#endregion
		#region GetApplicationVersionFull
		public static string GetApplicationVersionFull()
		{
			return Assembly.GetEntryAssembly().GetName().Version.ToString();
		}
		#endregion
		#region GetApplicationVersionSimple
		public static SimpleVersion GetApplicationVersionSimple()
		{
			int major;
			int minor;
			int micro;
			int update;

			#region Major
			object[] majorAttribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.SimpleVersionMajorAttribute), false);
			if (majorAttribute.Length == 1)
				major = ((Utility.AssemblyInfoAttributes.SimpleVersionMajorAttribute)majorAttribute[0]).SimpleVersionMajor;
			else
				throw new ApplicationException("SimpleVersionMajor attribute is required to exist on this application");
			#endregion
			#region Minor
			object[] minorAttribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.SimpleVersionMinorAttribute), false);
			if (minorAttribute.Length == 1)
			{
				minor = ((Utility.AssemblyInfoAttributes.SimpleVersionMinorAttribute)minorAttribute[0]).SimpleVersionMinor;
				if (minor < 0)
					minor = 0;
			}
			else
				throw new ApplicationException("SimpleVersionMinor attribute is required to exist on this application");
			#endregion
			#region Micro
			object[] microAttribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.SimpleVersionMicroAttribute), false);
			if (microAttribute.Length == 1)
				micro = ((Utility.AssemblyInfoAttributes.SimpleVersionMicroAttribute)microAttribute[0]).SimpleVersionMicro;
			else
				throw new ApplicationException("SimpleVersionMicro attribute is required to exist on this application");
			#endregion
			#region Update
			object[] updateAttribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.SimpleVersionUpdateAttribute), false);
			if (updateAttribute.Length == 1)
				update = ((Utility.AssemblyInfoAttributes.SimpleVersionUpdateAttribute)updateAttribute[0]).SimpleVersionUpdate;
			else
				throw new ApplicationException("SimpleVersionUpdate attribute is required to exist on this application");
			#endregion

			return new SimpleVersion(major, minor, micro, update);
		}
		#endregion
		#region GetUpdaterFlag
		public static bool GetUpdaterFlag()
		{
			object[] attribute;

			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.UpdaterAttribute), false);
			if (attribute.Length == 1)
				return ((Utility.AssemblyInfoAttributes.UpdaterAttribute)attribute[0]).Updater;

			throw new ApplicationException("Updater attribute is required to exist on this application");
		}
		#endregion
		#region WithinTrialPeriod
		public static bool WithinTrialPeriod()
		{
			DateTime currentDateTime = DateTime.Now;
			DateTime endOfTrialPeriodDateTime = EndOfTrialPeriod();
			int compare = currentDateTime.CompareTo(endOfTrialPeriodDateTime);

			return (compare < 0);
		}
		#endregion
		#region EndOfTrialPeriod
		public static DateTime EndOfTrialPeriod()
		{
			DateTime buildDateTime = GetBuildDateTime(Assembly.GetEntryAssembly());
			DateTime endOfTrialPeriod = buildDateTime.AddMonths(TRIAL_PERIOD_MONTHS);

			return endOfTrialPeriod;
		}
		#endregion
		#region GetTimeBomb
		public static bool GetTimeBomb()
		{
			object[] attribute;

			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.TimeBombAttribute), false);
			if (attribute.Length == 1)
				return ((Utility.AssemblyInfoAttributes.TimeBombAttribute)attribute[0]).TimeBomb;

			throw new ApplicationException("TimeBomb attribute is required to exist on this application");
		}
		#endregion
		#region GetUserSoftwareKey
		public static bool GetUserSoftwareKey()
		{
			object[] attribute;

			attribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(Utility.AssemblyInfoAttributes.UserSoftwareKeyAttribute), false);
			if (attribute.Length == 1)
				return ((Utility.AssemblyInfoAttributes.UserSoftwareKeyAttribute)attribute[0]).UserSoftwareKey;

			throw new ApplicationException("UserSoftwareKey attribute is required to exist on this application");
		}
		#endregion
		#region ExtractResouceToFile
		public static void ExtractResourceToFile(string resourceName, string filename)
		{
			if (!File.Exists(filename))
			{
				using (Stream src = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName))
				using (FileStream dest = new FileStream(filename, FileMode.Create))
				{
					if (src != null)
					{
						var buffer = new byte[src.Length];
						var len = src.Read(buffer, 0, buffer.Length);

						dest.Write(buffer, 0, len);
					}
				}
			}
		}
		#endregion
		#region GetBuildDateTime

		struct CoffHeader
		{
			public ushort Machine;
			public ushort NumberOfSections;
			public uint TimeDateStamp;
			public uint PointerToSymbolTable;
			public uint NumberOfSymbols;
			public ushort SizeOfOptionalHeader;
			public ushort Characteristics;
		}

		public static DateTime GetBuildDateTime(Assembly assembly)
		{
			if (File.Exists(assembly.Location))
			{
				var buffer = new byte[Math.Max(Marshal.SizeOf(typeof(AssemblyInfo.CoffHeader)), 4)];
				int read;
				DateTime ret;

				using (var fileStream = new FileStream(assembly.Location, FileMode.Open, FileAccess.Read))
				{
					fileStream.Position = 0x3C;
					read = fileStream.Read(buffer, 0, 4);
					if (read != 4)
						return new DateTime();
					fileStream.Position = BitConverter.ToUInt32(buffer, 0);
					read = fileStream.Read(buffer, 0, 4);
					if (read != 4)
						return new DateTime();
					read = fileStream.Read(buffer, 0, buffer.Length);
					if (read != buffer.Length)
						return new DateTime();
				}
				var pinnedBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
				try
				{
					var coffHeader =
						(AssemblyInfo.CoffHeader)
						Marshal.PtrToStructure(pinnedBuffer.AddrOfPinnedObject(), typeof(AssemblyInfo.CoffHeader));
					ret =
						TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1) +
															 new TimeSpan(coffHeader.TimeDateStamp * TimeSpan.TicksPerSecond));
				}
				finally
				{
					pinnedBuffer.Free();
				}
				return ret;
			}
			return new DateTime();
		}
		#endregion
		#endregion
		private const int TRIAL_PERIOD_MONTHS = 2;
	}
}
