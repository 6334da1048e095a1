/*
 * A flag set of communication interfaces, where All combines Dali, Zigbee, DMX and Nfc.
 */
using System;

[Flags]
internal enum CommunicationInterfaces
{
	None = 0,
	Dali = 1,
	Zigbee = 2,
	DMX = 4,
	Nfc = 8,
	All = 15
}
