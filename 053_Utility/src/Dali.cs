/*
 * Converts between integer codes and double values read from ConstantPool: a sixteen-way lookup
 * for fade indexes, and three conversions built on one static dictionary keyed by arc power.
 * ArcPowerToLightLevel and ArcPowerToLinearPercentage clamp their input to the first and last keys
 * that InitializeDictionary inserts, and they reject any clamped value that is not a key. The
 * first returns the stored value; the second only uses the key in a formula. LightLevelToArcPower
 * goes the other way, scanning the entries for the value nearest its input. The dictionary is
 * built once, when the class is first used, and no shown code changes it afterwards, so every call
 * reads the same table.
 */
using System;
using System.Collections.Generic;

namespace Utility {
	/// <summary>
	/// Has no per-call state. The only shared data is the read-only dictionary below, so the
	/// methods can be called in any order.
	/// </summary>
	public static class Dali {
		/// <summary>
		/// Returns one of sixteen pool doubles, one for each case from 0 to 15. The cases do not
		/// read pool entries in index order (case 0 reads entry 4, case 2 reads entry 2), so check
		/// each case on its own when editing.
		/// </summary>
		public static double FadeIndexToSecond(int index) {
			switch (index) {
				case 0:
					return ConstantPool.GetDouble(4);
				case 1:
					return ConstantPool.GetDouble(7);
				case 2:
					return ConstantPool.GetDouble(2);
				case 3:
					return ConstantPool.GetDouble(8);
				case 4:
					return ConstantPool.GetDouble(5);
				case 5:
					return ConstantPool.GetDouble(9);
				case 6:
					return ConstantPool.GetDouble(10);
				case 7:
					return ConstantPool.GetDouble(11);
				case 8:
					return ConstantPool.GetDouble(12);
				case 9:
					return ConstantPool.GetDouble(13);
				case 10:
					return ConstantPool.GetDouble(14);
				case 11:
					return ConstantPool.GetDouble(15);
				case 12:
					return ConstantPool.GetDouble(16);
				case 13:
					return ConstantPool.GetDouble(17);
				case 14:
					return ConstantPool.GetDouble(18);
				case 15:
					return ConstantPool.GetDouble(19);
				// Any index outside 0 to 15, negative ones included, gets the same pool entry as
				// index 0. An out-of-range index therefore never throws here and cannot be told
				// apart from index 0 by the result.
				default:
					return ConstantPool.GetDouble(4);
			}
		}

		/// <summary>
		/// Looks up the stored value for an arc power and rounds it to an int. Out-of-range input
		/// is clamped rather than rejected, so callers get the nearest bound's value instead of an
		/// exception.
		/// </summary>
		public static int ArcPowerToLightLevel(int arcPower) {
			// The lower bound GetInt(1) is the first key inserted, and the upper bound GetInt(30)
			// is the last one. For example, an input below the lower bound is raised to it and
			// then looked up like any other key.
			var ap = Math.Max(arcPower, ConstantPool.GetInt(1));
			ap = Math.Min(ap, ConstantPool.GetInt(30));
			// Clamping alone does not guarantee a key. Any value between the bounds that
			// InitializeDictionary did not add still reaches this check and ends in
			// ArgumentException.
			if (!_arcPowerToLightLevelDict.ContainsKey(ap)) {
				throw new ArgumentException("Arc power not supported.");
			}
			// Math.Round with no mode rounds a midpoint to the even neighbour, so a stored 2.5
			// gives 2 and a stored 3.5 gives 4 before the cast to int.
			return (int)Math.Round(_arcPowerToLightLevelDict[ap]);
		}

		/// <summary>
		/// Uses the same clamp and the same key check as ArcPowerToLightLevel, so both methods
		/// accept and reject exactly the same inputs.
		/// </summary>
		public static int ArcPowerToLinearPercentage(int arcPower) {
			var ap = Math.Max(arcPower, ConstantPool.GetInt(1));
			ap = Math.Min(ap, ConstantPool.GetInt(30));
			// The dictionary serves here only to validate the clamped key; the value stored under
			// it is never read by this method.
			if (!_arcPowerToLightLevelDict.ContainsKey(ap)) {
				throw new ArgumentException("Arc power not supported.");
			}
			// The divisor is a double, so the division happens in floating point and no integer
			// truncation occurs before the multiplication. The product is then rounded with the
			// same midpoint-to-even rule as above.
			return (int)Math.Round(ap / ConstantPool.GetDouble(20) * ConstantPool.GetDouble(21));
		}

		/// <summary>
		/// Inverse direction: finds the key whose stored value is closest to the given level by
		/// walking the table and stopping as soon as the distance starts to grow.
		/// </summary>
		public static int LightLevelToArcPower(int lightLevel) {
			// The clamp range ends at GetInt(31), not at the GetInt(30) used for arc power. Inputs
			// beyond either bound are pulled in rather than rejected.
			var b = Math.Max(ConstantPool.GetInt(1), lightLevel);
			b = Math.Min(ConstantPool.GetInt(31), b);
			if (b < ConstantPool.GetInt(1)) {
				throw new ArgumentException("Arc power not supported.");
			}
			if (b > ConstantPool.GetInt(31)) {
				throw new ArgumentException("Arc power not supported.");
			}

			// The result starts at GetInt(1), which is also the first key inserted. If the first
			// entry is already farther than the starting distance, this key is returned without
			// looking at any other entry.
			var r = ConstantPool.GetInt(1);
			// The starting distance comes from the same pool entry that the last inserted key
			// stores as its value. An entry is taken only if its distance is no larger than this.
			var dif = ConstantPool.GetDouble(21);
			// Entries come in the dictionary's enumeration order. For a Dictionary filled only by
			// Add, that in practice follows insertion order, but the type does not promise it. The
			// early exit below relies on that order.
			foreach (var item in _arcPowerToLightLevelDict) {
				var df = Math.Abs(b - item.Value);
				// The comparison is strict, so a tie moves the result to the later key. Trace with
				// values in order 1.0, 3.0, 6.0 and a level of 4: the distances are 3, 1 and 2, so
				// the third exceeds 1 and the key holding 3.0 is returned. This gives the nearest
				// key only if the values along the order move steadily toward and then away from
				// the level.
				if (df > dif) {
					return r;
				}
				r = item.Key;
				dif = df;
			}
			// Reached only when no distance ever grew, so the last enumerated key, GetInt(30)
			// under insertion order, is the answer.
			return r;
		}

		/// <summary>
		/// Built once by the type initializer and shared by all three arc-power conversions. Any
		/// exception thrown while building it surfaces as TypeInitializationException on first use
		/// of the class, and every later use fails the same way.
		/// </summary>
		private static readonly Dictionary<int, double> _arcPowerToLightLevelDict = InitializeDictionary();

		/// <summary>
		/// Fills the table with 255 Add calls, each pairing a pool int key with a pool double
		/// value. Key indices are not in ascending order, so the insertion order seen by
		/// LightLevelToArcPower is the order of these lines, not the order of the indices.
		/// </summary>
		private static Dictionary<int, double> InitializeDictionary() {
			var dict = new Dictionary<int, double>();
			// The first key added is also the lower clamp bound in both ArcPower methods and the
			// starting result in LightLevelToArcPower. Moving or changing this line shifts those
			// behaviours.
			dict.Add(ConstantPool.GetInt(1), ConstantPool.GetDouble(4));
			dict.Add(ConstantPool.GetInt(2), ConstantPool.GetDouble(22));
			dict.Add(ConstantPool.GetInt(4), ConstantPool.GetDouble(23));
			dict.Add(ConstantPool.GetInt(6), ConstantPool.GetDouble(24));
			dict.Add(ConstantPool.GetInt(5), ConstantPool.GetDouble(25));
			// Add throws on a duplicate key. If two pool indices in this list returned the same
			// int, construction would fail during type initialization rather than silently
			// overwrite an entry.
			dict.Add(ConstantPool.GetInt(32), ConstantPool.GetDouble(26));
			dict.Add(ConstantPool.GetInt(33), ConstantPool.GetDouble(27));
			dict.Add(ConstantPool.GetInt(34), ConstantPool.GetDouble(28));
			dict.Add(ConstantPool.GetInt(16), ConstantPool.GetDouble(29));
			dict.Add(ConstantPool.GetInt(35), ConstantPool.GetDouble(30));
			dict.Add(ConstantPool.GetInt(36), ConstantPool.GetDouble(31));
			dict.Add(ConstantPool.GetInt(37), ConstantPool.GetDouble(32));
			dict.Add(ConstantPool.GetInt(10), ConstantPool.GetDouble(33));
			dict.Add(ConstantPool.GetInt(38), ConstantPool.GetDouble(34));
			dict.Add(ConstantPool.GetInt(39), ConstantPool.GetDouble(35));
			dict.Add(ConstantPool.GetInt(12), ConstantPool.GetDouble(36));
			dict.Add(ConstantPool.GetInt(24), ConstantPool.GetDouble(37));
			dict.Add(ConstantPool.GetInt(40), ConstantPool.GetDouble(38));
			dict.Add(ConstantPool.GetInt(41), ConstantPool.GetDouble(39));
			dict.Add(ConstantPool.GetInt(42), ConstantPool.GetDouble(40));
			dict.Add(ConstantPool.GetInt(43), ConstantPool.GetDouble(41));
			dict.Add(ConstantPool.GetInt(44), ConstantPool.GetDouble(42));
			dict.Add(ConstantPool.GetInt(45), ConstantPool.GetDouble(43));
			dict.Add(ConstantPool.GetInt(46), ConstantPool.GetDouble(44));
			dict.Add(ConstantPool.GetInt(27), ConstantPool.GetDouble(45));
			dict.Add(ConstantPool.GetInt(47), ConstantPool.GetDouble(46));
			dict.Add(ConstantPool.GetInt(48), ConstantPool.GetDouble(47));
			dict.Add(ConstantPool.GetInt(49), ConstantPool.GetDouble(48));
			dict.Add(ConstantPool.GetInt(50), ConstantPool.GetDouble(49));
			dict.Add(ConstantPool.GetInt(51), ConstantPool.GetDouble(50));
			dict.Add(ConstantPool.GetInt(52), ConstantPool.GetDouble(51));
			dict.Add(ConstantPool.GetInt(3), ConstantPool.GetDouble(52));
			dict.Add(ConstantPool.GetInt(53), ConstantPool.GetDouble(53));
			dict.Add(ConstantPool.GetInt(54), ConstantPool.GetDouble(54));
			dict.Add(ConstantPool.GetInt(55), ConstantPool.GetDouble(55));
			// Pool index 0 supplies a key here like any other index; its position in the list, not
			// its index, decides where it falls in the enumeration order.
			dict.Add(ConstantPool.GetInt(0), ConstantPool.GetDouble(56));
			dict.Add(ConstantPool.GetInt(56), ConstantPool.GetDouble(57));
			dict.Add(ConstantPool.GetInt(57), ConstantPool.GetDouble(58));
			dict.Add(ConstantPool.GetInt(58), ConstantPool.GetDouble(59));
			dict.Add(ConstantPool.GetInt(59), ConstantPool.GetDouble(60));
			dict.Add(ConstantPool.GetInt(60), ConstantPool.GetDouble(61));
			dict.Add(ConstantPool.GetInt(61), ConstantPool.GetDouble(62));
			dict.Add(ConstantPool.GetInt(62), ConstantPool.GetDouble(63));
			dict.Add(ConstantPool.GetInt(63), ConstantPool.GetDouble(64));
			dict.Add(ConstantPool.GetInt(29), ConstantPool.GetDouble(65));
			dict.Add(ConstantPool.GetInt(64), ConstantPool.GetDouble(66));
			dict.Add(ConstantPool.GetInt(65), ConstantPool.GetDouble(67));
			dict.Add(ConstantPool.GetInt(66), ConstantPool.GetDouble(68));
			dict.Add(ConstantPool.GetInt(25), ConstantPool.GetDouble(69));
			dict.Add(ConstantPool.GetInt(67), ConstantPool.GetDouble(70));
			dict.Add(ConstantPool.GetInt(68), ConstantPool.GetDouble(71));
			dict.Add(ConstantPool.GetInt(69), ConstantPool.GetDouble(72));
			dict.Add(ConstantPool.GetInt(70), ConstantPool.GetDouble(73));
			dict.Add(ConstantPool.GetInt(71), ConstantPool.GetDouble(74));
			dict.Add(ConstantPool.GetInt(72), ConstantPool.GetDouble(75));
			dict.Add(ConstantPool.GetInt(73), ConstantPool.GetDouble(76));
			dict.Add(ConstantPool.GetInt(74), ConstantPool.GetDouble(77));
			dict.Add(ConstantPool.GetInt(26), ConstantPool.GetDouble(78));
			dict.Add(ConstantPool.GetInt(75), ConstantPool.GetDouble(79));
			dict.Add(ConstantPool.GetInt(76), ConstantPool.GetDouble(80));
			dict.Add(ConstantPool.GetInt(7), ConstantPool.GetDouble(81));
			dict.Add(ConstantPool.GetInt(77), ConstantPool.GetDouble(82));
			dict.Add(ConstantPool.GetInt(78), ConstantPool.GetDouble(83));
			dict.Add(ConstantPool.GetInt(79), ConstantPool.GetDouble(84));
			dict.Add(ConstantPool.GetInt(80), ConstantPool.GetDouble(85));
			dict.Add(ConstantPool.GetInt(81), ConstantPool.GetDouble(86));
			dict.Add(ConstantPool.GetInt(82), ConstantPool.GetDouble(87));
			dict.Add(ConstantPool.GetInt(83), ConstantPool.GetDouble(88));
			dict.Add(ConstantPool.GetInt(84), ConstantPool.GetDouble(89));
			dict.Add(ConstantPool.GetInt(85), ConstantPool.GetDouble(90));
			dict.Add(ConstantPool.GetInt(86), ConstantPool.GetDouble(91));
			dict.Add(ConstantPool.GetInt(87), ConstantPool.GetDouble(92));
			dict.Add(ConstantPool.GetInt(88), ConstantPool.GetDouble(93));
			dict.Add(ConstantPool.GetInt(89), ConstantPool.GetDouble(94));
			dict.Add(ConstantPool.GetInt(90), ConstantPool.GetDouble(95));
			dict.Add(ConstantPool.GetInt(91), ConstantPool.GetDouble(96));
			dict.Add(ConstantPool.GetInt(92), ConstantPool.GetDouble(97));
			dict.Add(ConstantPool.GetInt(93), ConstantPool.GetDouble(98));
			dict.Add(ConstantPool.GetInt(94), ConstantPool.GetDouble(99));
			dict.Add(ConstantPool.GetInt(95), ConstantPool.GetDouble(100));
			dict.Add(ConstantPool.GetInt(96), ConstantPool.GetDouble(101));
			dict.Add(ConstantPool.GetInt(97), ConstantPool.GetDouble(102));
			dict.Add(ConstantPool.GetInt(98), ConstantPool.GetDouble(103));
			dict.Add(ConstantPool.GetInt(11), ConstantPool.GetDouble(104));
			dict.Add(ConstantPool.GetInt(99), ConstantPool.GetDouble(105));
			dict.Add(ConstantPool.GetInt(100), ConstantPool.GetDouble(106));
			dict.Add(ConstantPool.GetInt(101), ConstantPool.GetDouble(107));
			dict.Add(ConstantPool.GetInt(102), ConstantPool.GetDouble(108));
			dict.Add(ConstantPool.GetInt(103), ConstantPool.GetDouble(109));
			dict.Add(ConstantPool.GetInt(104), ConstantPool.GetDouble(110));
			dict.Add(ConstantPool.GetInt(105), ConstantPool.GetDouble(111));
			dict.Add(ConstantPool.GetInt(106), ConstantPool.GetDouble(112));
			dict.Add(ConstantPool.GetInt(107), ConstantPool.GetDouble(113));
			dict.Add(ConstantPool.GetInt(108), ConstantPool.GetDouble(114));
			dict.Add(ConstantPool.GetInt(109), ConstantPool.GetDouble(115));
			dict.Add(ConstantPool.GetInt(110), ConstantPool.GetDouble(116));
			dict.Add(ConstantPool.GetInt(111), ConstantPool.GetDouble(117));
			dict.Add(ConstantPool.GetInt(112), ConstantPool.GetDouble(118));
			dict.Add(ConstantPool.GetInt(113), ConstantPool.GetDouble(119));
			dict.Add(ConstantPool.GetInt(114), ConstantPool.GetDouble(120));
			dict.Add(ConstantPool.GetInt(31), ConstantPool.GetDouble(121));
			dict.Add(ConstantPool.GetInt(115), ConstantPool.GetDouble(122));
			dict.Add(ConstantPool.GetInt(116), ConstantPool.GetDouble(123));
			dict.Add(ConstantPool.GetInt(117), ConstantPool.GetDouble(124));
			dict.Add(ConstantPool.GetInt(118), ConstantPool.GetDouble(125));
			dict.Add(ConstantPool.GetInt(119), ConstantPool.GetDouble(126));
			dict.Add(ConstantPool.GetInt(120), ConstantPool.GetDouble(127));
			dict.Add(ConstantPool.GetInt(121), ConstantPool.GetDouble(128));
			dict.Add(ConstantPool.GetInt(122), ConstantPool.GetDouble(129));
			dict.Add(ConstantPool.GetInt(123), ConstantPool.GetDouble(130));
			dict.Add(ConstantPool.GetInt(124), ConstantPool.GetDouble(131));
			dict.Add(ConstantPool.GetInt(125), ConstantPool.GetDouble(132));
			dict.Add(ConstantPool.GetInt(126), ConstantPool.GetDouble(133));
			dict.Add(ConstantPool.GetInt(127), ConstantPool.GetDouble(134));
			dict.Add(ConstantPool.GetInt(128), ConstantPool.GetDouble(135));
			dict.Add(ConstantPool.GetInt(129), ConstantPool.GetDouble(136));
			dict.Add(ConstantPool.GetInt(130), ConstantPool.GetDouble(137));
			dict.Add(ConstantPool.GetInt(131), ConstantPool.GetDouble(138));
			dict.Add(ConstantPool.GetInt(132), ConstantPool.GetDouble(139));
			dict.Add(ConstantPool.GetInt(133), ConstantPool.GetDouble(140));
			dict.Add(ConstantPool.GetInt(134), ConstantPool.GetDouble(141));
			dict.Add(ConstantPool.GetInt(135), ConstantPool.GetDouble(142));
			dict.Add(ConstantPool.GetInt(136), ConstantPool.GetDouble(143));
			dict.Add(ConstantPool.GetInt(137), ConstantPool.GetDouble(144));
			dict.Add(ConstantPool.GetInt(138), ConstantPool.GetDouble(145));
			dict.Add(ConstantPool.GetInt(139), ConstantPool.GetDouble(146));
			dict.Add(ConstantPool.GetInt(140), ConstantPool.GetDouble(147));
			dict.Add(ConstantPool.GetInt(141), ConstantPool.GetDouble(148));
			dict.Add(ConstantPool.GetInt(13), ConstantPool.GetDouble(149));
			dict.Add(ConstantPool.GetInt(142), ConstantPool.GetDouble(150));
			dict.Add(ConstantPool.GetInt(143), ConstantPool.GetDouble(151));
			dict.Add(ConstantPool.GetInt(144), ConstantPool.GetDouble(152));
			dict.Add(ConstantPool.GetInt(145), ConstantPool.GetDouble(153));
			dict.Add(ConstantPool.GetInt(146), ConstantPool.GetDouble(154));
			dict.Add(ConstantPool.GetInt(147), ConstantPool.GetDouble(155));
			dict.Add(ConstantPool.GetInt(148), ConstantPool.GetDouble(156));
			dict.Add(ConstantPool.GetInt(149), ConstantPool.GetDouble(157));
			dict.Add(ConstantPool.GetInt(150), ConstantPool.GetDouble(158));
			dict.Add(ConstantPool.GetInt(151), ConstantPool.GetDouble(159));
			dict.Add(ConstantPool.GetInt(152), ConstantPool.GetDouble(160));
			dict.Add(ConstantPool.GetInt(153), ConstantPool.GetDouble(161));
			dict.Add(ConstantPool.GetInt(154), ConstantPool.GetDouble(162));
			dict.Add(ConstantPool.GetInt(155), ConstantPool.GetDouble(163));
			dict.Add(ConstantPool.GetInt(156), ConstantPool.GetDouble(164));
			dict.Add(ConstantPool.GetInt(157), ConstantPool.GetDouble(165));
			dict.Add(ConstantPool.GetInt(158), ConstantPool.GetDouble(166));
			dict.Add(ConstantPool.GetInt(159), ConstantPool.GetDouble(167));
			dict.Add(ConstantPool.GetInt(160), ConstantPool.GetDouble(168));
			dict.Add(ConstantPool.GetInt(161), ConstantPool.GetDouble(169));
			dict.Add(ConstantPool.GetInt(162), ConstantPool.GetDouble(170));
			dict.Add(ConstantPool.GetInt(163), ConstantPool.GetDouble(171));
			dict.Add(ConstantPool.GetInt(164), ConstantPool.GetDouble(172));
			dict.Add(ConstantPool.GetInt(165), ConstantPool.GetDouble(173));
			dict.Add(ConstantPool.GetInt(166), ConstantPool.GetDouble(174));
			dict.Add(ConstantPool.GetInt(167), ConstantPool.GetDouble(175));
			dict.Add(ConstantPool.GetInt(168), ConstantPool.GetDouble(176));
			dict.Add(ConstantPool.GetInt(169), ConstantPool.GetDouble(177));
			dict.Add(ConstantPool.GetInt(170), ConstantPool.GetDouble(178));
			dict.Add(ConstantPool.GetInt(171), ConstantPool.GetDouble(179));
			dict.Add(ConstantPool.GetInt(172), ConstantPool.GetDouble(180));
			dict.Add(ConstantPool.GetInt(173), ConstantPool.GetDouble(181));
			dict.Add(ConstantPool.GetInt(174), ConstantPool.GetDouble(182));
			dict.Add(ConstantPool.GetInt(175), ConstantPool.GetDouble(183));
			dict.Add(ConstantPool.GetInt(176), ConstantPool.GetDouble(184));
			dict.Add(ConstantPool.GetInt(177), ConstantPool.GetDouble(185));
			dict.Add(ConstantPool.GetInt(178), ConstantPool.GetDouble(186));
			dict.Add(ConstantPool.GetInt(179), ConstantPool.GetDouble(187));
			dict.Add(ConstantPool.GetInt(180), ConstantPool.GetDouble(188));
			dict.Add(ConstantPool.GetInt(181), ConstantPool.GetDouble(189));
			dict.Add(ConstantPool.GetInt(182), ConstantPool.GetDouble(190));
			dict.Add(ConstantPool.GetInt(183), ConstantPool.GetDouble(191));
			dict.Add(ConstantPool.GetInt(184), ConstantPool.GetDouble(192));
			dict.Add(ConstantPool.GetInt(185), ConstantPool.GetDouble(193));
			dict.Add(ConstantPool.GetInt(186), ConstantPool.GetDouble(194));
			dict.Add(ConstantPool.GetInt(187), ConstantPool.GetDouble(195));
			dict.Add(ConstantPool.GetInt(188), ConstantPool.GetDouble(196));
			dict.Add(ConstantPool.GetInt(189), ConstantPool.GetDouble(197));
			dict.Add(ConstantPool.GetInt(190), ConstantPool.GetDouble(198));
			dict.Add(ConstantPool.GetInt(191), ConstantPool.GetDouble(199));
			dict.Add(ConstantPool.GetInt(192), ConstantPool.GetDouble(200));
			dict.Add(ConstantPool.GetInt(193), ConstantPool.GetDouble(201));
			dict.Add(ConstantPool.GetInt(194), ConstantPool.GetDouble(202));
			dict.Add(ConstantPool.GetInt(195), ConstantPool.GetDouble(203));
			dict.Add(ConstantPool.GetInt(196), ConstantPool.GetDouble(204));
			dict.Add(ConstantPool.GetInt(197), ConstantPool.GetDouble(205));
			dict.Add(ConstantPool.GetInt(198), ConstantPool.GetDouble(206));
			dict.Add(ConstantPool.GetInt(199), ConstantPool.GetDouble(207));
			dict.Add(ConstantPool.GetInt(200), ConstantPool.GetDouble(208));
			dict.Add(ConstantPool.GetInt(201), ConstantPool.GetDouble(209));
			dict.Add(ConstantPool.GetInt(202), ConstantPool.GetDouble(210));
			dict.Add(ConstantPool.GetInt(203), ConstantPool.GetDouble(211));
			dict.Add(ConstantPool.GetInt(204), ConstantPool.GetDouble(212));
			dict.Add(ConstantPool.GetInt(205), ConstantPool.GetDouble(213));
			dict.Add(ConstantPool.GetInt(206), ConstantPool.GetDouble(214));
			dict.Add(ConstantPool.GetInt(207), ConstantPool.GetDouble(215));
			dict.Add(ConstantPool.GetInt(208), ConstantPool.GetDouble(216));
			dict.Add(ConstantPool.GetInt(209), ConstantPool.GetDouble(217));
			dict.Add(ConstantPool.GetInt(210), ConstantPool.GetDouble(218));
			dict.Add(ConstantPool.GetInt(211), ConstantPool.GetDouble(219));
			dict.Add(ConstantPool.GetInt(212), ConstantPool.GetDouble(220));
			dict.Add(ConstantPool.GetInt(213), ConstantPool.GetDouble(221));
			dict.Add(ConstantPool.GetInt(214), ConstantPool.GetDouble(222));
			dict.Add(ConstantPool.GetInt(215), ConstantPool.GetDouble(223));
			dict.Add(ConstantPool.GetInt(216), ConstantPool.GetDouble(224));
			dict.Add(ConstantPool.GetInt(217), ConstantPool.GetDouble(225));
			dict.Add(ConstantPool.GetInt(218), ConstantPool.GetDouble(226));
			dict.Add(ConstantPool.GetInt(219), ConstantPool.GetDouble(227));
			dict.Add(ConstantPool.GetInt(220), ConstantPool.GetDouble(228));
			dict.Add(ConstantPool.GetInt(221), ConstantPool.GetDouble(229));
			dict.Add(ConstantPool.GetInt(222), ConstantPool.GetDouble(230));
			dict.Add(ConstantPool.GetInt(223), ConstantPool.GetDouble(231));
			dict.Add(ConstantPool.GetInt(224), ConstantPool.GetDouble(232));
			dict.Add(ConstantPool.GetInt(225), ConstantPool.GetDouble(233));
			dict.Add(ConstantPool.GetInt(226), ConstantPool.GetDouble(234));
			dict.Add(ConstantPool.GetInt(227), ConstantPool.GetDouble(235));
			dict.Add(ConstantPool.GetInt(228), ConstantPool.GetDouble(236));
			dict.Add(ConstantPool.GetInt(229), ConstantPool.GetDouble(237));
			dict.Add(ConstantPool.GetInt(230), ConstantPool.GetDouble(238));
			dict.Add(ConstantPool.GetInt(231), ConstantPool.GetDouble(239));
			dict.Add(ConstantPool.GetInt(232), ConstantPool.GetDouble(240));
			dict.Add(ConstantPool.GetInt(233), ConstantPool.GetDouble(241));
			dict.Add(ConstantPool.GetInt(234), ConstantPool.GetDouble(242));
			dict.Add(ConstantPool.GetInt(235), ConstantPool.GetDouble(243));
			dict.Add(ConstantPool.GetInt(236), ConstantPool.GetDouble(244));
			dict.Add(ConstantPool.GetInt(17), ConstantPool.GetDouble(245));
			dict.Add(ConstantPool.GetInt(237), ConstantPool.GetDouble(246));
			dict.Add(ConstantPool.GetInt(238), ConstantPool.GetDouble(247));
			dict.Add(ConstantPool.GetInt(239), ConstantPool.GetDouble(248));
			dict.Add(ConstantPool.GetInt(240), ConstantPool.GetDouble(249));
			dict.Add(ConstantPool.GetInt(241), ConstantPool.GetDouble(250));
			dict.Add(ConstantPool.GetInt(242), ConstantPool.GetDouble(251));
			dict.Add(ConstantPool.GetInt(243), ConstantPool.GetDouble(252));
			dict.Add(ConstantPool.GetInt(244), ConstantPool.GetDouble(253));
			dict.Add(ConstantPool.GetInt(245), ConstantPool.GetDouble(254));
			dict.Add(ConstantPool.GetInt(246), ConstantPool.GetDouble(255));
			dict.Add(ConstantPool.GetInt(247), ConstantPool.GetDouble(256));
			dict.Add(ConstantPool.GetInt(248), ConstantPool.GetDouble(257));
			dict.Add(ConstantPool.GetInt(249), ConstantPool.GetDouble(258));
			dict.Add(ConstantPool.GetInt(250), ConstantPool.GetDouble(259));
			dict.Add(ConstantPool.GetInt(251), ConstantPool.GetDouble(260));
			dict.Add(ConstantPool.GetInt(252), ConstantPool.GetDouble(261));
			dict.Add(ConstantPool.GetInt(253), ConstantPool.GetDouble(262));
			dict.Add(ConstantPool.GetInt(254), ConstantPool.GetDouble(263));
			dict.Add(ConstantPool.GetInt(255), ConstantPool.GetDouble(264));
			dict.Add(ConstantPool.GetInt(256), ConstantPool.GetDouble(265));
			dict.Add(ConstantPool.GetInt(257), ConstantPool.GetDouble(266));
			dict.Add(ConstantPool.GetInt(258), ConstantPool.GetDouble(267));
			dict.Add(ConstantPool.GetInt(259), ConstantPool.GetDouble(268));
			dict.Add(ConstantPool.GetInt(260), ConstantPool.GetDouble(269));
			dict.Add(ConstantPool.GetInt(261), ConstantPool.GetDouble(270));
			dict.Add(ConstantPool.GetInt(262), ConstantPool.GetDouble(271));
			dict.Add(ConstantPool.GetInt(263), ConstantPool.GetDouble(272));
			dict.Add(ConstantPool.GetInt(264), ConstantPool.GetDouble(273));
			dict.Add(ConstantPool.GetInt(265), ConstantPool.GetDouble(274));
			// The last key added is the upper clamp bound for arc power. Its value shares pool
			// entry 21 with the scale factor in ArcPowerToLinearPercentage and with the starting
			// distance in LightLevelToArcPower.
			dict.Add(ConstantPool.GetInt(30), ConstantPool.GetDouble(21));
			// The dictionary is handed straight to the readonly field and no shown code adds,
			// removes or replaces entries afterwards, so its contents and enumeration order stay
			// fixed for the life of the process.
			return dict;
		}
	}
}
