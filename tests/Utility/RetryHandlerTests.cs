using System;
using System.Threading.Tasks;
using global::Utility.Retry;
using Xunit;

namespace Tests.UtilityParts
{
    public class RetryHandlerTests
    {
        [Fact]
        public void FailedOperationIsRetriedAfterItsOwnLateSignal()
        {
            var calls = 0;
            var handler = new RetryHandler(5);
            // The reply arrives later on another thread, as a device answer does: the first fails.
            handler.Add(new Action<int, string>((number, text) =>
            {
                Assert.Equal((7, "bank"), (number, text));
                var sync = RetryHandler.GetSync();
                var success = ++calls > 1;
                Task.Delay(50).ContinueWith(_ => sync.Set(success));
            }), 7, "bank");

            handler.Execute();

            Assert.Equal(2, calls);
            Assert.Null(RetryHandler.GetSync());
        }

        [Fact]
        public void RetriesStopAtTheMaximum()
        {
            var calls = 0;
            var handler = new RetryHandler(2);
            handler.Add(new Action(() => { calls++; RetryHandler.GetSync().Set(false); }));
            handler.Execute();
            Assert.Equal(3, calls);
        }
    }
}
