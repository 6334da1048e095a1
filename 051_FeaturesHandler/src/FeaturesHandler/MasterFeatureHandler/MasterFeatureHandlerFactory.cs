/*
 * Chooses and fills a master feature handler for a set of features. CreateMasterFeatureHandler
 * scans featureInfo for specific feature ids in a fixed priority order and passes control to the
 * first matching builder. Each builder creates a dedicated handler and adds only the feature or
 * features that selected it. When none of the listed ids appears, a generic
 * MasterFeatureHandlerBase receives every feature in featureInfo.
 */
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public static class MasterFeatureHandlerFactory
    {
        /// <summary>
        /// The order of these checks is the priority. An AloMin entry makes the method return null
        /// before anything else is tried, even if Alo is also present. For example, featureInfo
        /// holding Aoc and Dali102 gives an Aoc handler containing only the Aoc feature, and the
        /// Dali102 feature is not passed on. A null featureInfo throws ArgumentNullException from
        /// Any. An entry with null FeatureSettings throws NullReferenceException if a scan reaches
        /// it.
        /// </summary>
        public static IMasterFeatureHandler CreateMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            if(featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.AloMin.FeatureId))
                return null;
            
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Alo.FeatureId))
                return CreateAloAloMinMasterFeatureHandler(featureInfo, featureList);
            
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Aoc.FeatureId))
                return CreateAocMasterFeatureHandler(featureInfo, featureList);

            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId))
                return CreateDali102MasterFeatureHandler(featureInfo, featureList);
            
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId))
                return CreateDali102MCMasterFeatureHandler(featureInfo, featureList);
            
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId))
                return CreateDali102DCMasterFeatureHandler(featureInfo, featureList);
            
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId))
                return CreateDali207MCMasterFeatureHandler(featureInfo, featureList);
            
            if (featureInfo.Any(x => x.FeatureSettings.FeatureId == FeatureSet.Dali207DC.FeatureId))
                return CreateDali207DCMasterFeatureHandler(featureInfo, featureList);
            
            // Fallback when none of the eight checked ids is found. Every feature goes into one
            // base handler in list order, and an empty featureInfo yields an empty base handler,
            // not null.
            var masterFeatureHandler = new MasterFeatureHandlerBase();
            foreach (var feature in featureInfo)
                masterFeatureHandler.AddFeatureInfo(feature);
            
            return masterFeatureHandler;
        }

        /// <summary>
        /// Takes the Alo feature from featureInfo but the AloMin feature from the second argument,
        /// featureList, so featureList must not be null here. FirstOrDefault gives null when
        /// featureList has no AloMin entry, and that null is passed to AddFeatureInfo as is.
        /// </summary>
        private static IMasterFeatureHandler CreateAloAloMinMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new AloAloMinMasterFeatureHandler();
            // Find returns only the first Alo entry. The caller's Any check guarantees one exists,
            // so the value passed is not null.
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Alo.FeatureId));
            masterFeatureHandler.AddFeatureInfo(featureList.FirstOrDefault(f => f.FeatureSettings.FeatureId == FeatureSet.AloMin.FeatureId));
            return masterFeatureHandler;
        }
        
        private static IMasterFeatureHandler CreateAocMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new AocMasterFeatureHandler();
            // Adds just the first featureInfo entry with the Aoc id; further entries with the same
            // id are not added.
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Aoc.FeatureId));
            return masterFeatureHandler;
        }
        
        private static IMasterFeatureHandler CreateDali102MasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new Dali102MasterFeatureHandler();
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId));
            return masterFeatureHandler;
        }
        
        private static IMasterFeatureHandler CreateDali102MCMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new Dali102MCMasterFeatureHandler();
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId));
            return masterFeatureHandler;
        }
        
        private static IMasterFeatureHandler CreateDali102DCMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new Dali102DCMasterFeatureHandler();
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId));
            return masterFeatureHandler;
        }
        
        private static IMasterFeatureHandler CreateDali207MCMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new Dali207MCMasterFeatureHandler();
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId));
            return masterFeatureHandler;
        }
        
        private static IMasterFeatureHandler CreateDali207DCMasterFeatureHandler(List<IFeatureInfo> featureInfo, List<IFeatureInfo> featureList)
        {
            var masterFeatureHandler = new Dali207MCMasterFeatureHandler();
            // Adds the first Dali207DC entry from featureInfo, which the caller's check guarantees
            // to exist.
            masterFeatureHandler.AddFeatureInfo(featureInfo.Find(x => x.FeatureSettings.FeatureId == FeatureSet.Dali207DC.FeatureId));
            return masterFeatureHandler;
        }
    }
}
