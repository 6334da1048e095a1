/*
 * Supplies constant key strings for a general-settings feature group: one identifier plus keys for
 * region, mode, setpoint, DALI config, HVAC messages, occupancy sharing, fade time, IR channel,
 * burn-in and walk test. Every getter returns a literal, so the class holds no state and its
 * members can be read in any order.
 */
namespace Utility
{
    public class ActiLumeGeneralFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// The wired and wireless general-feature classes return this same identifier string, so
        /// this key alone does not tell the three variants apart.
        /// </summary>
        public string FeatureId {
            get { return "LnVeAdditionalGeneralFeatures"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string LongName {
            get { return "LongName"; } 
        }

        public string ShortName {
            get { return "Name"; } 
        }

        public string Region {
            get { return "LnVeGlobalSettings"; } 
        }

        public string Mode {
            get { return "LnVeModeSetting"; }
        }

        public string CalibratedSetpoint {
            get { return "LnVeCalibratedSetpoint"; }
        }

        public string DaliConfig {
            get { return "LnVeDaliConfig"; }
        }

        public string SendHvacMessages {
            get { return "LnVeSendHvacMessages"; }
        }

        public string OccupancySharing {
            get { return "LnVeOccupancySharing"; }
        }

        public string FadeTime {
            get { return "LnVeFadeTime"; }
        }

        public string IrChannel {
            get { return "LnVeAdditionalIrChannel"; }
        }

        public string BurnIn {
            get { return "LnVeBurnIn"; }
        }

        public string WalkTest {
            get { return "LnVeWalkTest"; }
        }
    }
}
