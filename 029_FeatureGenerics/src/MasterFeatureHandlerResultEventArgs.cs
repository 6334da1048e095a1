/*
 * Event data that groups several ResultEventArgs into one list so that a single event can carry
 * them together.
 */
using System;
using System.Collections.Generic;

namespace FeatureGenerics
{
    public class MasterFeatureHandlerResultEventArgs : EventArgs
    {
        public MasterFeatureHandlerResultEventArgs(List<ResultEventArgs> resultEventArgs)
        {
            this.ResultEventArgs = resultEventArgs;
        }

        /// <summary>
        /// The parameterless constructor leaves ResultEventArgs null until it is assigned.
        /// </summary>
        public MasterFeatureHandlerResultEventArgs() { }

        public List<ResultEventArgs> ResultEventArgs { get; set; }
    }
}
