/*
 * Picks WELVILOR and ORP protection strategies by comparing the communication manager's current
 * comm type with configured values. Any comm type that matches no configured value gets a
 * null-object strategy.
 */
using System.Collections.Generic;
using CommLayer;
using FeaturesHandler;
using SecurityInterface;

namespace Security.Factory
{
	public static class OemProtectionStrategyFactory
	{
		public static WelvilorStrategy GetWelvilorStrategy(ICommunicationManager commManager, int featureVersion, List<IFeatureInfo> featureInfos)
		{
			CommLayerInterface.CommType commType = commManager.CurrentCommType;
			// The first match wins. Only the feature-based strategy receives the version and the
			// feature list.
			if ((int)commType == ConfigValues.my(9))
			{
				return new WelvilorFeatureStrategy(featureVersion, featureInfos);
			}
			if ((int)commType == ConfigValues.my(0))
			{
				return new WelvilorVerificationStrategy();
			}
			return new NullWelvilorStrategy();
		}

		public static OrpStrategy GetOrpStrategy(ICommunicationManager commManager)
		{
			CommLayerInterface.CommType commType = commManager.CurrentCommType;
			// The value checked first, my(10), selects the manufacturer strategy, and my(0)
			// selects the OEM strategy.
			if ((int)commType != ConfigValues.my(10))
			{
				if ((int)commType != ConfigValues.my(0))
				{
					return new NullOrpStrategy();
				}
				return new OrpOemStrategy();
			}
			return new OrpManufacturerStrategy();
		}
	}
}
