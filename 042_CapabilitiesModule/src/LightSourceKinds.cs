/*
 * A flag set of light source kinds, where All combines Led, Hid, Fluo and Control.
 */
using System;

[Flags]
internal enum LightSourceKinds
{
	None = 0,
	Led = 1,
	Hid = 2,
	Fluo = 4,
	Control = 8,
	All = 15
}
