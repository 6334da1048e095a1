/*
 * Reads whether password protection is active on a network node and, if it is, reads the password,
 * reporting the outcome through the PasswordReceived event. ApplyFeatures builds a script for the
 * feature version, subscribes to the script's FeatureReceived event and starts a read of the
 * enabled state. OnEnabledReceived decides from the returned table whether protection is on, then
 * either starts a password read or raises the event with no password. OnPasswordFeatureReceived
 * hands the result to RaisePasswordReceived, which turns the read value into bytes. The fields
 * carry the node, feature lists and script between these asynchronous steps, so ApplyFeatures must
 * run before either callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using FeatureGenerics.Scripts;
using FeatureWelvilor;
using FeaturesHandler;
using NetworkLayout;
using Security;
using Utility;

internal class PasswordFeatureReader
{
	/// <summary>
	/// Used both as the table name and as the column name when reading the password.
	/// </summary>
	private readonly string _passwordFeatureName = FeatureSet.Welvilor.Password;

	private readonly ICommunicationManager _commManager;

	private WelvilorScript _welvilorScript;

	private NetworkNode _node;

	private List<IFeatureInfo> _featureInfos;

	/// <summary>
	/// ApplyFeatures sets this from the script type: V1 reads a single flag, while V2 to V7 read a
	/// list of enabled feature ids. OnEnabledReceived branches on it.
	/// </summary>
	private string _enabledName = FeatureSet.Welvilor.Enabled;

	private List<WelvilorFeature> _features;

	public event EventHandler<WelvilorEventArgs> PasswordReceived;

	public PasswordFeatureReader(ICommunicationManager commManager)
	{
		_commManager = commManager;
	}

	public void ApplyFeatures(NetworkNode node, List<IFeatureInfo> featureInfos, int featureVersion)
	{
		List<IFeatureInfo> list = featureInfos;
		List<WelvilorFeature> features;
		if (list == null)
		{
			features = null;
		}
		else
		{
			// Entries whose Feature or id is null are dropped, and a null featureInfos leaves
			// _features null.
			IEnumerable<IFeatureInfo> source = list.Where((IFeatureInfo featureInfo) => featureInfo.Feature?.FeatureId != null);
			features = source.Select((IFeatureInfo featureInfo) => new WelvilorFeature(featureInfo.Feature.FeatureId, false)).ToList();
		}
		_features = features;
		_featureInfos = featureInfos;
		_node = node;
		// CreateScript throws for unsupported versions. A null script ends the method with no read
		// started and no event raised.
		_welvilorScript = CreateScript(featureVersion);
		if (_welvilorScript == null)
		{
			return;
		}
		// Subscribing before any read starts means a response raised during the read call still
		// reaches OnEnabledReceived.
		_welvilorScript.FeatureReceived += OnEnabledReceived;
		// If the script is none of these types, the method returns after subscribing and no read
		// is started.
		if (!(_welvilorScript is WelvilorScriptV7 welvilorScriptV7))
		{
			if (!(_welvilorScript is WelvilorScriptV6 welvilorScriptV6))
			{
				if (!(_welvilorScript is WelvilorScriptV5 welvilorScriptV5))
				{
					if (!(_welvilorScript is WelvilorScriptV4 welvilorScriptV4))
					{
						if (!(_welvilorScript is WelvilorScriptV3 welvilorScriptV3))
						{
							if (!(_welvilorScript is WelvilorScriptV2 welvilorScriptV2))
							{
								if (_welvilorScript is WelvilorScriptV1 welvilorScriptV1)
								{
									_enabledName = FeatureSet.Welvilor.Enabled;
									welvilorScriptV1.ReadEnabled(_node);
								}
								return;
							}
							_enabledName = FeatureSet.Welvilor.EnabledFeatures;
							welvilorScriptV2.ReadEnabledFeatures(_node, _features);
							return;
						}
						_enabledName = FeatureSet.Welvilor.EnabledFeatures;
						welvilorScriptV3.ReadEnabledFeatures(_node, _features);
						return;
					}
					_enabledName = FeatureSet.Welvilor.EnabledFeatures;
					welvilorScriptV4.ReadEnabledFeatures(_node, _features);
					return;
				}
				_enabledName = FeatureSet.Welvilor.EnabledFeatures;
				welvilorScriptV5.ReadEnabledFeatures(_node, _features);
				return;
			}
			_enabledName = FeatureSet.Welvilor.EnabledFeatures;
			welvilorScriptV6.ReadEnabledFeatures(_node, _features);
		}
		else
		{
			_enabledName = FeatureSet.Welvilor.EnabledFeatures;
			welvilorScriptV7.ReadEnabledFeatures(_node, _features);
		}
	}

	private void OnEnabledReceived(object sender, FeatureEventArgs featureEventArgs)
	{
		// Unsubscribing first means the later password read's FeatureReceived goes only to
		// OnPasswordFeatureReceived.
		_welvilorScript.FeatureReceived -= OnEnabledReceived;
		DataTable data = _welvilorScript.GetData(_enabledName);
		// A null table ends processing without raising PasswordReceived.
		if (data == null)
		{
			return;
		}
		bool passwordEnabled = false;
		if (!(_enabledName == FeatureSet.Welvilor.Enabled))
		{
			if (_enabledName == FeatureSet.Welvilor.EnabledFeatures)
			{
				List<string> enabledFeatureIds = new List<string>();
				int rowIndex = 0;
				while (rowIndex < data.Rows.Count)
				{
					// Each row's cell is cast to a list of ids and all the lists are merged; for
					// example, rows ["A","B"] and ["C"] give A, B, C.
					enabledFeatureIds.AddRange((List<string>)data.Rows[rowIndex][_enabledName]);
					rowIndex++;
				}
				List<string>.Enumerator enumerator = enabledFeatureIds.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						string enabledFeatureId = enumerator.Current;
						using (List<IFeatureInfo>.Enumerator featureInfoEnumerator = _featureInfos.GetEnumerator())
						{
							while (featureInfoEnumerator.MoveNext())
							{
								IFeatureInfo featureInfo = featureInfoEnumerator.Current;
								// A selected entry whose id is the WELVILOR feature itself counts as
								// enabled for any reported id. When no ids are reported,
								// protection stays off.
								if ((enabledFeatureId.Equals(featureInfo.Feature.FeatureId) || featureInfo.Feature.FeatureId == FeatureSet.Welvilor.FeatureId) && featureInfo.Selected)
								{
									passwordEnabled = true;
									// This exits only the inner loop. The outer loop keeps going,
									// but passwordEnabled stays true.
									break;
								}
							}
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
		}
		else
		{
			// The V1 flag comes from the first row, so an empty table throws here.
			passwordEnabled = (bool)data.Rows[0][_enabledName];
		}
		if (passwordEnabled)
		{
			_welvilorScript.FeatureReceived += OnPasswordFeatureReceived;
			_welvilorScript.ReadPassword(_node);
		}
		else
		{
			// Reports an unprotected node: success comes from the enabled read, the protected flag
			// is false and there is no password data.
			PasswordReceived(this, new WelvilorEventArgs(featureEventArgs.Result, false, null));
		}
	}

	private void OnPasswordFeatureReceived(object sender, FeatureEventArgs featureEventArgs)
	{
		// Detaching here keeps later FeatureReceived events from re-entering this handler.
		_welvilorScript.FeatureReceived -= OnPasswordFeatureReceived;
		RaisePasswordReceived(featureEventArgs.Result);
	}

	private void RaisePasswordReceived(bool success)
	{
		byte[] passwordData = null;
		if (success)
		{
			// The password cell's text is parsed as a uint and converted to 4 bytes. For example,
			// "1234" becomes 0x000004D2, giving D2 04 00 00 on a little-endian machine.
			// Non-numeric or out-of-range text throws.
			passwordData = BitConverter.GetBytes(uint.Parse(_welvilorScript.GetData(_passwordFeatureName).Rows[0][_passwordFeatureName].ToString()));
		}
		EventHandler<WelvilorEventArgs> passwordReceived = PasswordReceived;
		if (passwordReceived != null)
		{
			// The protected flag is true even when the read failed, in which case passwordData is
			// null.
			passwordReceived(this, new WelvilorEventArgs(success, true, passwordData));
		}
	}

	private WelvilorScript CreateScript(int featureVersion)
	{
		// The version is shifted down by one, so versions 1 and 2 share the Version1 script and 8
		// maps to Version6. Anything below 1 or above 8 throws ArgumentException.
		switch (featureVersion - 1)
		{
		case 0:
		case 1:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version1, _commManager, null);
		case 2:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version3, _commManager, null);
		case 3:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version2, _commManager, null);
		case 4:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version4, _commManager, null);
		case 5:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version5, _commManager, null);
		case 6:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version6Alpha, _commManager, null);
		case 7:
			return (WelvilorScript)new FeatureWelvilor.FeatureWelvilor().GetScript(Language.Welvilor.Version6, _commManager, null);
		default:
			throw new ArgumentException($"The WELVILOR Feature Version {featureVersion} is not supported");
		}
	}
}
