/*
 * Keeps group membership as single-bit flags in four separate values, GearGroups through
 * GearGroups4, each with its own query method and its own set/clear method. Every one of these
 * methods builds a one-bit mask from the group number, so bit n corresponds to groupNumber n.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureDali102MC
{
    public partial class Dali102MCViewModelData : FeatureViewModel
	{
		private bool IsGroupActive(int groupNumber)
        {
			// 2 raised to groupNumber gives the mask: groupNumber 3 yields 8 (binary 1000). A
			// negative number truncates to 0, so the check then returns false.
			int groupC = (int)Math.Pow(2, groupNumber);
			return (GearGroups.Value & groupC) > 0;
		}

		private void SetGroupActive(bool valueToSet, int groupNumber)
		{ 
			if (valueToSet)
            {
				int groupC = (int)Math.Pow(2, groupNumber);
				// The ushort cast drops bits above 15, so a groupNumber from 16 to 30 leaves the
				// value unchanged.
				GearGroups.Value = (ushort)(GearGroups.Value | groupC);
            }
			else
            {
				// Inverting the mask keeps every bit except the target: for groupNumber 3, ~8
				// clears only bit 3 in the AND below.
				int groupC = ~((int)Math.Pow(2, groupNumber));
				GearGroups.Value = (ushort)(GearGroups.Value & groupC);
			}
        }

		/// <summary>
		/// Same bit logic applied to GearGroups2; the next two pairs repeat it for GearGroups3 and
		/// GearGroups4.
		/// </summary>
		private bool IsGroup2Active(int groupNumber)
        {
			int groupC = (int)Math.Pow(2, groupNumber);
			return (GearGroups2.Value & groupC) > 0;
		}

		private void SetGroup2Active(bool valueToSet, int groupNumber)
		{ 
			if (valueToSet)
            {
				int groupC = (int)Math.Pow(2, groupNumber);
				GearGroups2.Value = (ushort)(GearGroups2.Value | groupC);
            }
			else
            {
				int groupC = ~((int)Math.Pow(2, groupNumber));
				GearGroups2.Value = (ushort)(GearGroups2.Value & groupC);
			}
        }

		private bool IsGroup3Active(int groupNumber)
        {
			int groupC = (int)Math.Pow(2, groupNumber);
			return (GearGroups3.Value & groupC) > 0;
		}

		private void SetGroup3Active(bool valueToSet, int groupNumber)
		{ 
			if (valueToSet)
            {
				int groupC = (int)Math.Pow(2, groupNumber);
				GearGroups3.Value = (ushort)(GearGroups3.Value | groupC);
            }
			else
            {
				int groupC = ~((int)Math.Pow(2, groupNumber));
				GearGroups3.Value = (ushort)(GearGroups3.Value & groupC);
			}
        }

		private bool IsGroup4Active(int groupNumber)
        {
			int groupC = (int)Math.Pow(2, groupNumber);
			return (GearGroups4.Value & groupC) > 0;
		}

		private void SetGroup4Active(bool valueToSet, int groupNumber)
		{ 
			if (valueToSet)
            {
				int groupC = (int)Math.Pow(2, groupNumber);
				GearGroups4.Value = (ushort)(GearGroups4.Value | groupC);
            }
			else
            {
				int groupC = ~((int)Math.Pow(2, groupNumber));
				GearGroups4.Value = (ushort)(GearGroups4.Value & groupC);
			}
        }
    }
}
