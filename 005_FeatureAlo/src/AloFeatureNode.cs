using CommLayerInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Utility;

/// <summary>
/// A feature is responsible for storing and distributing all data of this feature that comes from the network.
/// </summary>
class AloFeatureNode : AloFeatureScript
{
	/// <summary>
	/// The AOC enabled byte of the last read, kept until the address reply that follows it.
	/// </summary>
	private bool _AOC_ENABLED_VALUE;

	#region Constructors

	/// <summary>
	/// The normal constructor.
	/// </summary>
	/// <param name="commManager">The communication manager that should be used for committing transactions</param>
	public AloFeatureNode(CommLayer.ICommunicationManager commManager)
	: base(commManager)
	{
	}

	#endregion

	#region Public Methods

    /// <summary>
    /// These are the banks that the PWM write and the value write touch.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
		return new List<ushort>() { (ushort)CodeTable.nc(7), (ushort)CodeTable.nc(8) };
    }
#region Target Methods

    /// <summary>
	/// Requests the AOC enabled state from the given node.
	/// </summary>
	/// <param name="node">The Tag we talk to.</param>
	protected override void ApplyAocEnabled (NetworkLayout.NetworkNode node)
	{
            // Both reads use the same handler, which tells the two responses apart by
            // message.Addr. Issue them in this order so the enabled state is in place before the
            // address is evaluated.
            ReadMemoryBank((ushort)CodeTable.nc(9), (byte)CodeTable.nc(10), (byte)CodeTable.nc(0), HandleAocMessage, node);
            ReadMemoryBank((ushort)CodeTable.nc(9), (byte)CodeTable.nc(11), (byte)CodeTable.nc(4), HandleAocMessage, node);
    }

    #endregion

    #region TAG Commands/Responses


    /// <summary>
    /// Called when an anwer for EPC_AocEnabled has been received.
    /// Store the received information in the feature data here.
    /// </summary>
    /// <param name="message">The message containing the result</param>
    protected override void HandleAocMessage (CommLayerInterface.CommunicationMessage message)
	{
        if(message.DC == CodeTable.nc(9))
        {
            if(message.Addr == CodeTable.nc(10))
            {
                // The enabled state is kept in a field rather than in the table, and the address
                // response that follows combines it with the address.
                _AOC_ENABLED_VALUE= (message.Data[CodeTable.nc(1)] == CodeTable.nc(4));
                return;
            }
        }
        
        if ( (message.DC == CodeTable.nc(9)) && (message.Addr == CodeTable.nc(11)) )
        {
            // The address is stored high byte first, so it is read like HandlePwmMessage reads it,
            // on a copy so that message.Data keeps its order.
            byte[] addressBytes = (byte[])message.Data.Clone();
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(addressBytes);
            }
            ushort address = BitConverter.ToUInt16(addressBytes, CodeTable.nc(1));
            // An address read back only counts as valid when the enabled byte from the earlier
            // read matched. This depends on that response being handled first, because it sets
            // _AOC_ENABLED_VALUE.
            bool validAddress = (_AOC_ENABLED_VALUE == false) ? false : (address != CodeTable.nc(12));
            
            FeatureData[FeatureSet.Alo.AocEnabled].Rows.Add(validAddress);
        }
	}
        #endregion

#region Target Methods

    /// <summary>
	/// Requests the AOC value from the given node.
	/// </summary>
	/// <param name="node">The Tag we talk to.</param>
	protected override void ApplyAocValue (NetworkLayout.NetworkNode node)
	{
                // This reuses the same address and length as the second AOC-enabled read but sends
                // the response to a different handler.
                ReadMemoryBank((ushort)CodeTable.nc(9), (byte)CodeTable.nc(11), (byte)CodeTable.nc(4), HandlePwmMessage, node);
        }
    #endregion

#region TAG Commands/Responses


    /// <summary>
    /// Called when an anwer for EPC_AocValue has been received.
    /// Store the received information in the feature data here.
    /// </summary>
    /// <param name="message">The message containing the result</param>
    protected override void HandlePwmMessage (CommLayerInterface.CommunicationMessage message)
	{
        // Array.Reverse acts on message.Data itself, so any later reader of this message sees the
        // bytes in reversed order.
        byte[] resultBytes = message.Data;
        // BitConverter expects bytes to be in LittleEndian format (least significant first) 
        //only reversing if conversion is necessary (only LittleEndian)
        if (BitConverter.IsLittleEndian)
        {
            // Reverses the byte array elements in the range resultBytes
            Array.Reverse(resultBytes);
        }
        // The offset is applied after the reversal, so it counts from the end of the original
        // payload rather than from its start.
        var resultUInt16 = BitConverter.ToUInt16(resultBytes, CodeTable.nc(1));
        FeatureData[FeatureSet.Alo.AocValue].Rows.Add(resultUInt16);
	}
        #endregion
#region Target Methods

    /// <summary>
	/// Writes the PWM period, pulse width and enable flag to the given node.
	/// </summary>
	/// <param name="featureEnabled">Whether the PWM output is enabled.</param>
	/// <param name="pwmWidthValue">The pulse width.</param>
	/// <param name="node">The Tag we talk to.</param>
	protected override void ApplyPwmWidth (bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node)
	{
            // The device expects little-endian words, so bytes are reversed only on big-endian
            // hosts to keep the wire order fixed.
            byte[] pwmPeriodEnabledBytes = BitConverter.GetBytes(Convert.ToUInt16(CodeTable.nc(3)));
            //only reversing on big-endian machines
            if (!BitConverter.IsLittleEndian)
            {
                // Reverses the byte array elements in the range pwmPeriodEnabledBytes
                Array.Reverse(pwmPeriodEnabledBytes);
            }

            // Convert.ToUInt16 throws OverflowException for negative widths or widths above 65535,
            // so nothing is written in that case.
            byte[] pwmPulseWidthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
            //only reversing on big-endian machines
            if (!BitConverter.IsLittleEndian)
            {
                // Reverses the byte array elements in the range pwmPulseWidthBytes
                Array.Reverse(pwmPulseWidthBytes);
            }

            //writing both periods in one array to optimize the number of transactions
            byte[] pwmDataFields = new byte[CodeTable.nc(6)];
            // Period and pulse width go into one buffer so the bank is written in a single
            // transaction; the byte positions here must match the layout that the PWM read handler
            // unpacks.
            pwmDataFields[CodeTable.nc(1)] = pwmPeriodEnabledBytes[CodeTable.nc(1)];
            pwmDataFields[CodeTable.nc(0)] = pwmPeriodEnabledBytes[CodeTable.nc(0)];
            pwmDataFields[CodeTable.nc(4)] = pwmPulseWidthBytes[CodeTable.nc(1)];
            // The enable flag shares a byte with the pulse width: OR sets the flag bits and AND
            // clears them. A width that already uses those bits would be merged with the flag.
            pwmDataFields[CodeTable.nc(2)] = featureEnabled ? (byte)(pwmPulseWidthBytes[CodeTable.nc(0)] | CodeTable.nc(14))
                                                    : (byte)(pwmPulseWidthBytes[CodeTable.nc(0)] & CodeTable.nc(13));

            // Each write is bracketed by unlock and lock on the same bank. Keep this order so the
            // bank is locked again after every write.
            UnlockMemoryBank((ushort)CodeTable.nc(7), node);
            WriteMemoryBank((ushort)CodeTable.nc(7), (byte)CodeTable.nc(6), pwmDataFields, node);
            LockMemoryBank((ushort)CodeTable.nc(7), node);
	}
        #endregion

#region TAG Commands/Responses


    /// <summary>
    /// Called when an anwer for EPC_ReadPulseWidthModulation has been received.
    /// Store the received information in the feature data here.
    /// </summary>
    /// <param name="message">The message containing the result</param>
    protected override void HandleUpdateMessage (CommLayerInterface.CommunicationMessage message)
	{
            // The received layout mirrors what ApplyPwmWidth builds: period bytes first, then
            // pulse-width bytes with the enable flag in the high byte.
            byte[] resultBytes = message.Data;
            byte[] periodBuffer = new byte[CodeTable.nc(4)];
            periodBuffer[CodeTable.nc(1)] = resultBytes[CodeTable.nc(1)];
            periodBuffer[CodeTable.nc(0)] = resultBytes[CodeTable.nc(0)];
            byte[] pulseWidthBuffer = new byte[CodeTable.nc(4)];
            pulseWidthBuffer[CodeTable.nc(1)] = resultBytes[CodeTable.nc(4)];
            pulseWidthBuffer[CodeTable.nc(0)] = resultBytes[CodeTable.nc(2)];
            //only reversing on big-endian machines
            if (!BitConverter.IsLittleEndian)
            {
                // Reverses the byte array elements in the range periodBuffer and pulseWidthBuffer
                Array.Reverse(periodBuffer);
                Array.Reverse(pulseWidthBuffer);
            }

            BitArray pulseWidthBitArray = new BitArray(pulseWidthBuffer);

            // The enable flag is read from a high bit of the pulse-width field before that field
            // is masked, so this read has to stay ahead of the masking line below.
            var enable = pulseWidthBitArray[pulseWidthBitArray.Length - CodeTable.nc(0)];
            // Masking clears the flag bits so the stored pulse width holds only the width;
            // reordering this before the BitArray read would lose the enable state.
            pulseWidthBuffer[CodeTable.nc(0)] = (byte)(pulseWidthBuffer[CodeTable.nc(0)] & CodeTable.nc(13));
            // Values are read as signed Int16, so a period with the top bit set is stored as a
            // negative number.
            var period = BitConverter.ToInt16(periodBuffer, CodeTable.nc(1));
            var pulseWidth = BitConverter.ToInt16(pulseWidthBuffer, CodeTable.nc(1));
            FeatureData[FeatureSet.Alo.PwmPeriod].Rows.Add(period);
            FeatureData[FeatureSet.Alo.PwmPulseWidth].Rows.Add(pulseWidth);
            FeatureData[FeatureSet.Alo.PwmEnabled].Rows.Add(enable);	
	}
        #endregion

#region Target Methods

    /// <summary>
	/// Writes the enabled flag and the value to the given node.
	/// </summary>
	/// <param name="enabled">Whether the feature is enabled.</param>
	/// <param name="value">The value to write.</param>
	/// <param name="node">The Tag we talk to.</param>
	protected override void SetValue (bool enabled, int value, NetworkLayout.NetworkNode node)
	{
            byte[] ioDataFields = new byte[CodeTable.nc(4)];

            // Convert.ToByte on a bool gives 1 for true and 0 for false.
            ioDataFields[CodeTable.nc(1)] = Convert.ToByte(enabled);
            // The cast keeps only the low byte of value; higher bits are dropped silently, with no
            // exception.
            ioDataFields[CodeTable.nc(0)] = (byte)value;

            UnlockMemoryBank((ushort)CodeTable.nc(8), node);
            WriteMemoryBank((ushort)CodeTable.nc(8), (byte)CodeTable.nc(6), ioDataFields, node);
            LockMemoryBank((ushort)CodeTable.nc(8), node);
        }
        #endregion

#region Target Methods

    /// <summary>
	/// Requests the PWM settings from the given node.
	/// </summary>
	/// <param name="node">The Tag we talk to.</param>
	protected override void ApplyPwmControl (NetworkLayout.NetworkNode node)
	{
            ReadMemoryBank((ushort)CodeTable.nc(7), (byte)CodeTable.nc(6), (byte)CodeTable.nc(6), HandleUpdateMessage, node);
	}
        #endregion

#region Target Methods

    /// <summary>
	/// Requests the value from the given node.
	/// </summary>
	/// <param name="node">The Tag we talk to.</param>
	protected override void ApplyValue (NetworkLayout.NetworkNode node)
	{
            ReadMemoryBank((ushort)CodeTable.nc(8), (byte)CodeTable.nc(10), (byte)CodeTable.nc(0), HandleValueMessage, node);
	}
        #endregion

#region TAG Commands/Responses


    /// <summary>
    /// Called when an anwer for EPC_ReadOptionByte has been received.
    /// Store the received information in the feature data here.
    /// </summary>
    /// <param name="message">The message containing the result</param>
    protected override void HandleValueMessage (CommLayerInterface.CommunicationMessage message)
	{
        // Only a single byte is taken from the payload, and it is stored unchanged.
        byte thOption = message.Data[CodeTable.nc(1)];        
        FeatureData[FeatureSet.Alo.Value].Rows.Add(thOption);
	}
        #endregion

#region Target Methods

    /// <summary>
	/// Requests the enabled flag from the given node.
	/// </summary>
	/// <param name="node">The Tag we talk to.</param>
	protected override void ApplyEnabled (NetworkLayout.NetworkNode node)
	{
            ReadMemoryBank((ushort)CodeTable.nc(8), (byte)CodeTable.nc(6), (byte)CodeTable.nc(0), HandleEnabledMessage, node);
        }
        #endregion

#region TAG Commands/Responses


    /// <summary>
    /// Called when an anwer for EPC_ReadCovEnableFlag has been received.
    /// Store the received information in the feature data here.
    /// </summary>
    /// <param name="message">The message containing the result</param>
    protected override void HandleEnabledMessage (CommLayerInterface.CommunicationMessage message)
	{
        byte covEnableFlag = message.Data[CodeTable.nc(1)];        
        // Enabled is true only when the flag byte equals this one code; any other byte is stored
        // as false.
        FeatureData[FeatureSet.Alo.Enabled].Rows.Add(covEnableFlag == CodeTable.nc(0));
        }
    
        #endregion
    }
#endregion
