/*
 * Bundles a delegate with its arguments and a new DefaultRetry, so each operation starts with its
 * own retry flag.
 */
using System;

namespace Utility.Retry
{
    public class Operation
    {
        public Operation(Delegate method, params object[] parameters)
        {
            Method = method;
            Params = parameters;
            Sync = new DefaultRetry();
        }

        public object Method { get; set; }

        public object[] Params { get; set; }

        public IRetrySync Sync { get; set; }
    }
}
