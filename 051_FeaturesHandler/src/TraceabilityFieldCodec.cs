/// <summary>
/// Packs and unpacks traceability fields held as raw bytes, most significant byte first. It joins
/// two bytes into a 16-bit version and splits that into four fields, with the lowest 3 bits as the
/// last field (0x12, 0x34 gives 0x1234, so the last field is 4). It joins five bytes into a 40-bit
/// user id and converts a timestamp to and from three bytes (0x012345 gives 0x01, 0x23, 0x45). The
/// five-byte join casts to long before shifting, because on int a shift by 32 would not move the
/// top byte.
/// </summary>
internal static class TraceabilityFieldCodec
{
	internal static int[] SplitVersion(byte versionMsb, byte versionLsb)
	{
		int versionBytes = (versionMsb << 8) + versionLsb;
		int[] versionNumbers = new int[4];
		versionNumbers[0] = (versionBytes & ConstantProvider.awe(112)) >> ConstantProvider.awe(69);
		versionNumbers[1] = (versionBytes & ConstantProvider.awe(113)) >> 7;
		versionNumbers[2] = (versionBytes & ConstantProvider.awe(114)) >> 3;
		versionNumbers[3] = versionBytes & 7;
		return versionNumbers;
	}

	internal static long ComposeUserId(byte userIdByte0Msb, byte userIdByte1, byte userIdByte2, byte userIdByte3, byte userIdByte4Lsb)
	{
		return ((long)userIdByte0Msb << 32) + ((long)userIdByte1 << 24) + ((long)userIdByte2 << 16) + ((long)userIdByte3 << 8) + userIdByte4Lsb;
	}

	internal static void SplitTimeStamp(int timeStamp, out byte timeStampByte2Lsb, out byte timeStampByte1, out byte timeStampByte0Msb)
	{
		timeStampByte2Lsb = (byte)(timeStamp & 0xFF);
		timeStampByte1 = (byte)((timeStamp >> 8) & 0xFF);
		timeStampByte0Msb = (byte)((timeStamp >> 16) & 0xFF);
	}

	internal static void SetSessionTimeStamp(byte timeStampByte0Msb, byte timeStampByte1, byte timeStampByte2Lsb, FeaturesHandler.TraceabilityRecord record)
	{
		record.SessionTimeStamp = (timeStampByte0Msb << 16) + (timeStampByte1 << 8) + timeStampByte2Lsb;
	}
}
