using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>Base class containing functions to use AOC feature.</summary>
internal abstract class PwmFeatureScript : FeatureScript
{
	/// <summary>
	/// The enabled byte of the last flag read, kept until the value reply that follows it.
	/// </summary>
	protected bool _enabledValue;

	/// <summary>
	/// Creates one single-column table per setting, each keyed in FeatureData by the same name as
	/// its table and column, so later lookups by that name find it; adding a name twice would throw
	/// from the dictionary add.
	/// </summary>
	protected PwmFeatureScript(
		CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		// AOC value
		var aoc = new System.Data.DataTable(FeatureSet.Aoc.Value);
		aoc.Columns.Add(FeatureSet.Aoc.Value, typeof(int));
		this.FeatureData.Add(FeatureSet.Aoc.Value, aoc);

		// Aoc enable
		var enable = new System.Data.DataTable(FeatureSet.Aoc.Enabled);
		enable.Columns.Add(FeatureSet.Aoc.Enabled, typeof(bool));
		this.FeatureData.Add(FeatureSet.Aoc.Enabled, enable);

		// PWM pulse
		var pulse = new System.Data.DataTable(FeatureSet.Aoc.PwmPulseWidth);
		pulse.Columns.Add(FeatureSet.Aoc.PwmPulseWidth, typeof(int));
		this.FeatureData.Add(FeatureSet.Aoc.PwmPulseWidth, pulse);

		// PWM output period
		var period = new System.Data.DataTable(FeatureSet.Aoc.PwmPeriod);
		period.Columns.Add(FeatureSet.Aoc.PwmPeriod, typeof(int));
		this.FeatureData.Add(FeatureSet.Aoc.PwmPeriod, period);

		// PWM output
		var pwm_enabled = new System.Data.DataTable(FeatureSet.Aoc.PwmEnabled);
		pwm_enabled.Columns.Add(FeatureSet.Aoc.PwmEnabled, typeof(bool));
		this.FeatureData.Add(FeatureSet.Aoc.PwmEnabled, pwm_enabled);

		// Alo value
		var alo = new System.Data.DataTable(FeatureSet.Aoc.AloValue);
		alo.Columns.Add(FeatureSet.Aoc.AloValue, typeof(int));
		this.FeatureData.Add(FeatureSet.Aoc.AloValue, alo);

		// ALO output
		var alo_enabled = new System.Data.DataTable(FeatureSet.Aoc.AloEnabled);
		alo_enabled.Columns.Add(FeatureSet.Aoc.AloEnabled, typeof(bool));
		this.FeatureData.Add(FeatureSet.Aoc.AloEnabled, alo_enabled);

		// ALO output enable
		var alo_pwm_enabled = new System.Data.DataTable(FeatureSet.Aoc.AloPwmEnabled);
		alo_pwm_enabled.Columns.Add(FeatureSet.Aoc.AloPwmEnabled, typeof(bool));
		this.FeatureData.Add(FeatureSet.Aoc.AloPwmEnabled, alo_pwm_enabled);
	}

	/// <summary>
	/// Apply methods perform the device reads and Set methods the writes; subclasses supply both
	/// against their own protocol.
	/// </summary>
	protected abstract void ApplyEnabled(NetworkNode node);
	protected abstract void ApplyValue(NetworkNode node);
	protected abstract void ApplyPwm(NetworkNode node);
	protected abstract void SetEnabled(bool enabled, NetworkNode node);
	protected abstract void SetValue(int value, NetworkNode node);
	/// <summary>
	/// The enable flag and pulse width go out as one PwmCtrl write, matching the single PwmCtrl
	/// read.
	/// </summary>
	protected abstract void SetPwmState(bool featureEnabled, int pwmWidthValue, NetworkNode node);

	/// <summary>Request AOC enabled status.</summary>
	/// <param name="node">Network node.</param>
	internal void RequestEnabled(NetworkNode node)
	{
		// Clear form Rx data
		this.FeatureData[FeatureSet.Aoc.Enabled].Clear();

		// Clearing happens before queuing, so readers of the Enabled table see it empty until the
		// reply handler fills it again.
		this.QueueAction(
			() => { this.ApplyEnabled(node); },
			FeatureSet.Aoc.Enabled,
			ReadWriteStatus.Read,
			node);
	}

	/// <summary>Request AOC value.</summary>
	/// <param name="node">Network node.</param>
	internal void RequestValue(NetworkNode node)
	{
		// Clear form Rx data
		this.FeatureData[FeatureSet.Aoc.Value].Clear();

		this.QueueAction(
			() => { this.ApplyValue(node); },
			FeatureSet.Aoc.Value,
			ReadWriteStatus.Read,
			node);
	}

	/// <summary>Request PWM parameters.</summary>
	/// <param name="node">Network node.</param>
	internal void ResetPwm(NetworkNode node)
	{
		// Clear data
		this.FeatureData[FeatureSet.Aoc.PwmPeriod].Clear();
		// All three PWM tables are cleared before the read, so none of them holds a stale value
		// from an earlier reply while the new one is pending.
		this.FeatureData[FeatureSet.Aoc.PwmPulseWidth].Clear();
		this.FeatureData[FeatureSet.Aoc.PwmEnabled].Clear();

		// Reads are queued under PwmCtrl, not under the three tables cleared above, so one
		// ApplyPwm request covers period, pulse width and PWM enabled together.
		this.QueueAction(
			() => { this.ApplyPwm(node); },
			FeatureSet.Aoc.PwmCtrl,
			ReadWriteStatus.Read,
			node);
	}

	/// <summary>Write AOC enabled.</summary>
	/// <param name="enabled">AOC enabled.</param>
	/// <param name="node">Network node.</param>
	internal void RequestEnabledChange(bool enabled, NetworkNode node)
	{
		// Write requests leave the cached table untouched; it only changes when a later read reply
		// arrives.
		this.QueueAction(
			() => { this.SetEnabled(enabled, node); },
			FeatureSet.Aoc.Enabled,
			ReadWriteStatus.Write,
			node);
	}

	/// <summary>Write AOC value.</summary>
	/// <param name="value">AOC value.</param>
	/// <param name="node">Network node.</param>
	internal void RequestValueChange(int value, NetworkNode node)
	{
		// The value is captured by the lambda when queued, so the queued write sends the value
		// given at call time.
		this.QueueAction(
			() => { this.SetValue(value, node); },
			FeatureSet.Aoc.Value,
			ReadWriteStatus.Write,
			node);
	}

	/// <summary>
	/// Write PWM parameters.
	/// </summary>
	/// <param name="featureEnabled">Feature is enabled.</param>
	/// <param name="pwmWidthValue">PWM pulse width value.</param>
	/// <param name="node">Network node.</param>
	internal void RequestPwmChange(
		bool featureEnabled,
		int pwmWidthValue,
		NetworkNode node)
	{
		// PwmCtrl register
		this.QueueAction(
			() => { this.SetPwmState(featureEnabled, pwmWidthValue, node); },
			FeatureSet.Aoc.PwmCtrl,
			ReadWriteStatus.Write,
			node);
	}

	/// <summary>
	/// Parse message from the device.
	/// </summary>
	/// <param name="message">Message.</param>
	protected abstract void HandleEnabledUpdate(CommunicationMessage message);
	/// <summary>
	/// Parse message from the device.
	/// </summary>
	/// <param name="message">Message.</param>
	protected abstract void HandleValueUpdate(CommunicationMessage message);
	/// <summary>
	/// Parse message from the device.
	/// </summary>
	/// <param name="message">Message.</param>
	protected abstract void HandlePwmUpdate(CommunicationMessage message);
}
