using System;

namespace FeatureActiveCooling
{
    /// <summary>
    /// The fan start and full-speed temperatures shown for the schedule, derived from its
    /// resistances; a changed value raises ParameterChanged so the model can turn it back into a
    /// resistance.
    /// </summary>
    public class ActiveCoolingTempSchedule
    {
        private int _fanStart;
        private int _fanMax;

        public event EventHandler ParameterChanged;

        public int FanStart
        {
            get { return _fanStart; }
            set
            {
                if (_fanStart == value)
                    return;
                _fanStart = value;
                ParameterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int FanMax
        {
            get { return _fanMax; }
            set
            {
                if (_fanMax == value)
                    return;
                _fanMax = value;
                ParameterChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
