using System;
using NetworkLayout;
using SecurityInterface;
using Utility;
using Xunit;

namespace Tests.SecurityInterfaceTests
{
    public class NullStrategyTests
    {
        [Fact]
        public void NullStrategiesEndAtTheHiddenResultLookup()
        {
            var orp = new NullOrpStrategy();
            var welvilor = new NullWelvilorStrategy();
            int events = 0;
            orp.PasswordSet += (s, e) => events++;
            welvilor.PasswordVerified += (s, e) => events++;
            var node = new NetworkNode(ProtocolType.DALI);

            var asked = Assert.Throws<NotSupportedException>(() => orp.UserNeedToPresentPassword(ApplicationProfile.Service));
            var set = Assert.Throws<NotSupportedException>(() => orp.SetPassword(1, new byte[4], ApplicationProfile.Service, node));
            var verified = Assert.Throws<NotSupportedException>(() => welvilor.VerifyPassword("pw", ApplicationProfile.Service, null, false, node));
            welvilor.EndCommunication(null, null);

            Assert.All(new[] { asked, set, verified }, e => Assert.Equal("az.kd(0)", e.Message));
            Assert.Equal(0, events);
            Assert.Equal(OemProtectionStatus.Success, OemProtectionStatus.SET);
            Assert.Equal(OemProtectionStatus.NotApplicable, OemProtectionStatus.NOT_SET);
        }
    }
}
