/*
 * Reads and writes LED control settings held in a network node's memory banks and turns the
 * replies into rows of the shared FeatureData tables, one table per feature key. Each Apply or
 * Read method sends a ReadMemoryBank request naming a bank, an address, a length and a handler;
 * the matching Handle method decodes the reply bytes and appends one row. Each write is wrapped as
 * unlock, write, then lock on the same bank. The ALO group is refreshed by clearing its table and
 * queuing the read, and a nonzero ALO PWM state byte triggers another refresh of the ALO enabled
 * and value tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class AocLedScript : PwmFeatureScript {
    public AocLedScript(CommLayer.ICommunicationManager commManager) : base( commManager )
    {}

    public override List<ushort> UsedMemoryBanks()
    { return new List<ushort> {(ushort)ConstantTable.ol(6), (ushort)ConstantTable.ol(7) }; }

    /// <summary>
    /// Two reads go to the same handler, and the order matters. The first reply, from address
    /// ol(8), only stores _enabledValue. The second reply, from address ol(9), adds the Enabled row
    /// using that stored flag, so it needs the first reply to have been handled already.
    /// </summary>
    protected override void ApplyEnabled(  NetworkLayout . NetworkNode node  )
    {
        ReadMemoryBank( ( ushort) ConstantTable.ol(7), ( byte) ConstantTable.ol(8), ( byte) ConstantTable.ol(0), HandleEnabledUpdate, node );
        ReadMemoryBank( ( ushort) ConstantTable.ol(7), ( byte) ConstantTable.ol(9), ( byte) ConstantTable.ol(3), HandleEnabledUpdate, node );
    }

    protected override void ApplyValue(  NetworkLayout . NetworkNode node  )
    {
        ReadMemoryBank( ( ushort) ConstantTable.ol(7), ( byte) ConstantTable.ol(9), ( byte) ConstantTable.ol(3), HandleValueUpdate, node );
    }

    protected override void ApplyPwm(  NetworkLayout . NetworkNode node  )
    {
        ReadMemoryBank( ( ushort) ConstantTable.ol(6), ( byte) ConstantTable.ol(5), ( byte) ConstantTable.ol(5), HandlePwmUpdate, node );
    }

    /// <summary>
    /// The flag is a single byte at address ol(8) of bank ol(7). The bank is unlocked just before
    /// the write and locked again right after it.
    /// </summary>
    protected override void SetEnabled(  bool  enabled    , NetworkLayout . NetworkNode node  )
    {
        byte  byteValue  = (byte) ( enabled ? ConstantTable.ol(3) : ConstantTable.ol(1) ) ;
        UnlockMemoryBank( ( ushort) ConstantTable.ol(7), node );
        byte[]  valueBytes  = new byte[ ConstantTable.ol(0) ];
        valueBytes[ ConstantTable.ol(1) ] = byteValue;
        WriteMemoryBank( ( ushort) ConstantTable.ol(7), ( byte) ConstantTable.ol(8), valueBytes, node );
        LockMemoryBank( ( ushort) ConstantTable.ol(7), node );
    }

    protected override void SetValue(  int value , NetworkLayout . NetworkNode node  )
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. On
        // little-endian hosts the bytes are reversed, so they reach the node in big-endian order,
        // most significant byte first.
        byte[]  valueBytes         = BitConverter . GetBytes( Convert . ToUInt16( value ) );
        if( BitConverter . IsLittleEndian )        Array . Reverse( valueBytes );
        byte[]  prevVals  = new byte[ ConstantTable.ol(3) ];
        prevVals[ ConstantTable.ol(1) ] = valueBytes[ ConstantTable.ol(1) ];
        prevVals[ ConstantTable.ol(0) ] = valueBytes[ ConstantTable.ol(0) ];
        UnlockMemoryBank( ( ushort) ConstantTable.ol(7), node );
        WriteMemoryBank( ( ushort) ConstantTable.ol(7), ( byte) ConstantTable.ol(9), prevVals, node );
        LockMemoryBank( ( ushort) ConstantTable.ol(7), node );
    }

    /// <summary>
    /// The period always comes from ol(4), and only the pulse width is supplied by the caller. Both
    /// are laid out little-endian, since the bytes are reversed only on big-endian hosts, which is
    /// the reverse of the order used in SetValue. The enable flag is merged into the high byte of
    /// the width: ORing with ol(12) sets it and ANDing with ol(11) clears it. HandlePwmUpdate
    /// undoes this same layout.
    /// </summary>
    protected override void SetPwmState(  bool featureEnabled, int pwmWidthValue, NetworkLayout . NetworkNode node  )
    {
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.ol(4)));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(valueBytes);

        byte[] pwmWidthValueBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmWidthValueBytes);

        byte[] writableBytes = new byte[ConstantTable.ol(5)];
        writableBytes[ConstantTable.ol(1)] = valueBytes[ConstantTable.ol(1)];
        writableBytes[ConstantTable.ol(0)] = valueBytes[ConstantTable.ol(0)];
        writableBytes[ConstantTable.ol(3)] = pwmWidthValueBytes[ConstantTable.ol(1)];
        writableBytes[ConstantTable.ol(10)] = featureEnabled ? (byte)(pwmWidthValueBytes[ConstantTable.ol(0)] | ConstantTable.ol(12)) : (byte)(pwmWidthValueBytes[ConstantTable.ol(0)] & ConstantTable.ol(11));

        UnlockMemoryBank((ushort)ConstantTable.ol(6), node);
        WriteMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), writableBytes, node);
        LockMemoryBank((ushort)ConstantTable.ol(6), node);
    }

    protected override void HandleEnabledUpdate(  CommLayerInterface . CommunicationMessage message  )
    {
        // Replies from any other bank are ignored, and so are replies from this bank at any
        // address other than the two read by ApplyEnabled.
        if( message . DC == ConstantTable.ol(7) )
        {
            if( message . Addr == ConstantTable.ol(8) )
            {
                _enabledValue  = message . Data[ ConstantTable.ol(1) ] == ConstantTable.ol(3);
            }
            else
            if( message . Addr == ConstantTable.ol(9) )
            {
                // BitConverter reads these bytes in the host's byte order, and no reversal is
                // applied here, unlike in HandleValueUpdate.
                ushort  currentsValue         = BitConverter . ToUInt16( message . Data , ConstantTable.ol(1) );
                // When the stored flag is set, the result depends on whether currentsValue equals
                // ol(2). When it is not set, the result is the constant test ol(1) != 0, so the
                // value reply plays no part.
                bool    enabledAndValueIsCorrect  = _enabledValue ? ( currentsValue == ConstantTable.ol(2) ? 1 : 0 ) == ConstantTable.ol(1) : ConstantTable.ol(1) != 0;
                object[]  row  = new object[ ConstantTable.ol(0) ];
                row[ ConstantTable.ol(1) ] = enabledAndValueIsCorrect;
                FeatureData[ Utility . FeatureSet . Aoc . Enabled ].Rows . Add( row );
            }
        }
    }

    protected override void HandleValueUpdate(  CommLayerInterface . CommunicationMessage message  )
    {
        // valueBytes is the same array as message.Data, so Array.Reverse rearranges the message's
        // own bytes in place. The whole array is reversed, not just two bytes, before the 16-bit
        // read at index ol(1).
        byte[]  valueBytes = message.Data;
        if( BitConverter . IsLittleEndian )
        Array.Reverse(valueBytes);
        int  value         = BitConverter . ToUInt16( valueBytes , ConstantTable.ol(1) );
        object[]  row  = new object[ ConstantTable.ol(0) ];
        row[ ConstantTable.ol(1) ] = value;
        FeatureData[ Utility . FeatureSet . Aoc . Value ].Rows . Add( row );
    }

    protected override void HandlePwmUpdate(  CommLayerInterface . CommunicationMessage message  )
    {
        // The reply uses the same layout SetPwmState writes: a little-endian period followed by a
        // little-endian width whose high byte also carries the enable flag.
        byte[]  valueBytes = message.Data;
        byte[]  periodBytes       = new byte[ ConstantTable.ol(3) ];
        periodBytes[ ConstantTable.ol(1) ] = valueBytes[ ConstantTable.ol(1) ];
        periodBytes[ ConstantTable.ol(0) ] = valueBytes[ ConstantTable.ol(0) ];
        byte[]  bitDecode         = new byte[ ConstantTable.ol(3) ];
        bitDecode[ ConstantTable.ol(1) ] = valueBytes[ ConstantTable.ol(3) ];
        bitDecode[ ConstantTable.ol(0) ] = valueBytes[ ConstantTable.ol(10) ];
        if( !BitConverter . IsLittleEndian )
        {
            Array.Reverse(periodBytes);
            Array.Reverse(bitDecode);
        }
        BitArray  myByte    = new BitArray( bitDecode );
        // The flag is read from the last bit of the BitArray. This must happen before the next
        // line masks that byte with ol(11), which strips the flag so it does not end up in
        // pwmWidthValue.
        bool      isEnabled = myByte [ myByte . Length - ConstantTable.ol(0) ];
        bitDecode[ ConstantTable.ol(0) ] = (byte)( bitDecode[ ConstantTable.ol(0) ] & ConstantTable.ol(11) );
        short     pwmPeriodValue  = BitConverter.ToInt16(periodBytes, ConstantTable.ol(1));
        short     pwmWidthValue   = BitConverter.ToInt16(bitDecode, ConstantTable.ol(1));
        object[]  periodRow  = new object[ ConstantTable.ol(0) ];
        periodRow[ ConstantTable.ol(1) ] = pwmPeriodValue;
        FeatureData[ Utility . FeatureSet . Aoc . PwmPeriod ].Rows . Add( periodRow );
        object[]  widthRow  = new object[ ConstantTable.ol(0) ];
        widthRow[ ConstantTable.ol(1) ] = pwmWidthValue;
        FeatureData[ Utility . FeatureSet . Aoc . PwmPulseWidth ].Rows . Add( widthRow );
        object[]  enabledRow  = new object[ ConstantTable.ol(0) ];
        enabledRow[ ConstantTable.ol(1) ] = isEnabled;
        FeatureData[ Utility . FeatureSet . Aoc . PwmEnabled ].Rows . Add( enabledRow );
    }

    /// <summary>
    /// Each table is cleared before its read is queued, so the rows that follow come only from the
    /// new replies. The status passed in is ol(3) cast to ReadWriteStatus.
    /// </summary>
    internal void ResetAloFeatures(  NetworkLayout . NetworkNode node  )
    {
        FeatureData [  Utility . FeatureSet . Aoc . AloEnabled ] . Clear();
        QueueAction( (  ) => ReadAloEnabled(node) , Utility . FeatureSet . Aoc . AloEnabled , (CommLayerInterface . ReadWriteStatus) ConstantTable.ol(3) , node );
        FeatureData [  Utility . FeatureSet . Aoc . AloValue ] . Clear();
        QueueAction( (  ) => ReadAloValue(node) , Utility . FeatureSet . Aoc . AloValue , (CommLayerInterface . ReadWriteStatus) ConstantTable.ol(3) , node );
    }

    /// <summary>
    /// Reads bank ol(13) at address ol(5). HandleAloEnabledMessage adds true only when the first
    /// byte equals ol(0).
    /// </summary>
    internal void ReadAloEnabled(  NetworkLayout . NetworkNode node  )
    {
        ReadMemoryBank( ( ushort) ConstantTable.ol(13) , ( byte) ConstantTable.ol(5) , ( byte) ConstantTable.ol(0) , HandleAloEnabledMessage , node );
    }

    internal void HandleAloEnabledMessage(  CommLayerInterface . CommunicationMessage message  )
    {
        byte  readByte         = message . Data [ ConstantTable.ol(1) ];
        object[]  row  = new object[ ConstantTable.ol(0) ];
        row[ ConstantTable.ol(1) ] = readByte == ConstantTable.ol(0);
        FeatureData [  Utility . FeatureSet . Aoc . AloEnabled ] . Rows . Add( row );
    }

    /// <summary>
    /// Repeats the AloValue half of ResetAloFeatures and leaves AloEnabled untouched.
    /// </summary>
    internal void RefreshAloValue(  NetworkLayout . NetworkNode node  )
    {
        FeatureData [  Utility . FeatureSet . Aoc . AloValue ] . Clear();
        QueueAction( (  ) => ReadAloValue(node) , Utility . FeatureSet . Aoc . AloValue , (CommLayerInterface . ReadWriteStatus) ConstantTable.ol(3) , node );
    }

    internal void ReadAloValue(  NetworkLayout . NetworkNode node  )
    {
        ReadMemoryBank( ( ushort) ConstantTable.ol(13) , ( byte) ConstantTable.ol(8) , ( byte) ConstantTable.ol(0) , HandleAloValueMessage , node );
    }

    internal void HandleAloValueMessage(  CommLayerInterface . CommunicationMessage message  )
    {
        // The raw byte is stored as the row value, with no decoding.
        byte  valueByte         = message . Data [ ConstantTable.ol(1) ];
        object[]  row  = new object[ ConstantTable.ol(0) ];
        row[ ConstantTable.ol(1) ] = valueByte;
        FeatureData [ Utility . FeatureSet . Aoc . AloValue ] . Rows . Add( row );
    }

    internal void RefreshAloPwmEnabled(  NetworkLayout . NetworkNode node  )
    {
        FeatureData [  Utility . FeatureSet . Aoc . AloPwmEnabled ] . Clear();
        QueueAction( (  ) => ReadAloPwmEnabled(node) , Utility . FeatureSet . Aoc . AloPwmEnabled , (CommLayerInterface . ReadWriteStatus) ConstantTable.ol(3) , node );
    }

    /// <summary>
    /// Reads from bank ol(14), a bank that is not among those returned by UsedMemoryBanks.
    /// </summary>
    internal void ReadAloPwmEnabled(  NetworkLayout . NetworkNode node  )
    {
        ReadMemoryBank( ( ushort) ConstantTable.ol(14) , ( byte) ConstantTable.ol(15) , ( byte) ConstantTable.ol(0) , HandleAloPwmEnabledMessage , node );
    }

    internal void HandleAloPwmEnabledMessage(  CommLayerInterface . CommunicationMessage message  )
    {
        byte  pwmStateByte         = message . Data [ ConstantTable.ol(1) ];
        // The row records whether the byte equals ol(3). The reset check below instead tests for
        // any nonzero value, so a byte that is nonzero but not equal to ol(3) records false and
        // still triggers the reset.
        bool  pwmEnabled         = message.Data[ ConstantTable.ol(1) ] == ConstantTable.ol(3);
        object[]  row  = new object[ ConstantTable.ol(0) ];
        row[ ConstantTable.ol(1) ] = pwmEnabled;
        FeatureData [  Utility . FeatureSet . Aoc . AloPwmEnabled ] . Rows . Add( row );
        // The reset clears and re-queues both the AloEnabled and AloValue reads, using the node
        // carried on the reply.
        if( pwmStateByte != 0 )
            ResetAloFeatures( message.Node );
    }
}
