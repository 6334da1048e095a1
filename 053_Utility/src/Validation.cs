using System;
using System.Data;
using System.Linq;

namespace Utility {
	/// <summary>
	/// Contains validation methods to be utilized from a class declared static.<para> </para> 
	/// See http://stackoverflow.com/questions/217902/reasons-for-using-static-classes-in-c </summary>
	public static class Validation {
		/// <summary>
		/// Returns a value that has been clipped into a range with respect to a minimum and maximum value.
		/// </summary>
		/// <param name="value">The value to clip within the inclusive range bounded by the minimum and maximum values.</param>
		/// <param name="min">The minimum value that the value parameter may be clipped to.
		/// This method throws an <see cref="System.ArgumentOutOfRangeException"/> if the maximum is smaller than the minimum</param>
		/// <param name="max">The maximum value that the value parameter may be clipped to.
		/// This method throws an <see cref="System.ArgumentOutOfRangeException"/> if the maximum is smaller than the minimum (and thereby smaller than min).</param>
		/// <returns>The value parameter clipped to the range bounded by the min and max parameters.</returns>
		public static int Clip(int value , int min , int max) {
			if (min > max) {
                throw new ArgumentOutOfRangeException("min" , "The clip range's minimum is greater than its maximum.");
            }
			// Equal bounds are allowed and always return that bound. For example, Clip(15, 0, 10)
			// gives 10 and Clip(-3, 0, 10) gives 0.
			return Math.Min(max , Math.Max(min , value));
		}

		/// <summary>
		/// Returns a value that has been clipped into a range with respect to a minimum and maximum value.
		/// </summary>
		/// <param name="value">The value to clip within the inclusive range bounded by the minimum and maximum values.</param>
		/// <param name="min">The minimum value that the value parameter may be clipped to.
		/// This method throws an <see cref="System.ArgumentOutOfRangeException"/> if the maximum is smaller than the minimum</param>
		/// <param name="max">The maximum value that the value parameter may be clipped to.
		/// This method throws an <see cref="System.ArgumentOutOfRangeException"/> if the maximum is smaller than the minimum (and thereby smaller than min).</param>
		/// <returns>The value parameter clipped to the range bounded by the min and max parameters.</returns>
		public static decimal Clip(decimal value , decimal min , decimal max) {
			if (min > max) {
                throw new ArgumentOutOfRangeException("min" , "The clip range's minimum is greater than its maximum.");
            }
			// Decimal clipping is exact: Clip(2.75m, 0m, 2.5m) returns 2.5m with no rounding.
			return Math.Min(max , Math.Max(min , value));
		}

		/// <summary>
		/// Returns a value that has been clipped into a range with respect to a minimum and maximum value.
		/// </summary>
		/// <param name="value">The value to clip within the inclusive range bounded by the minimum and maximum values.</param>
		/// <param name="min">The minimum value that the value parameter may be clipped to.
		/// This method throws an <see cref="System.ArgumentOutOfRangeException"/> if the maximum is smaller than the minimum</param>
		/// <param name="max">The maximum value that the value parameter may be clipped to.
		/// This method throws an <see cref="System.ArgumentOutOfRangeException"/> if the maximum is smaller than the minimum (and thereby smaller than min).</param>
		/// <returns>The value parameter clipped to the range bounded by the min and max parameters.</returns>
		public static double Clip(double value , double min , double max) {
			if (min > max) {
                throw new ArgumentOutOfRangeException("min" , "The clip range's minimum is greater than its maximum.");
            }
			// If value is NaN, Math.Max and Math.Min pass NaN through, so the result is NaN rather
			// than a bound. A NaN bound also slips past the min > max check, because comparisons
			// with NaN are false.
			return Math.Min(max , Math.Max(min , value));
		}

		/// <summary>
		/// Determines whether or not two data tables are equal by comparing their rows.
		/// This method compares only the data tables' column counts, not their columns.
		/// </summary>
		/// <param name="dataTable1">Data Table 1.</param>
		/// <param name="dataTable2">Data Table 2.</param>
		public static bool DataTablesEqual(DataTable dataTable1 , DataTable dataTable2) {
			// Null tables throw NullReferenceException here, because there is no argument check.
			int rowCountT1 = dataTable1.Rows.Count;
			int rowCountT2 = dataTable2.Rows.Count;
			if (rowCountT1 != rowCountT2) {
                return false;
            }
			int columnCountT1 = dataTable1.Columns.Count;
			int columnCountT2 = dataTable2.Columns.Count;
			// Only the counts are compared, so tables with the same number of columns but
			// different names or types can still be equal.
			if (columnCountT1 != columnCountT2) {
                return false;
            }
			for (int i = 0 ; i < dataTable1.Rows.Count ; i++) {
				// Rows are matched by position, so the same rows in a different order count as
				// unequal. SequenceEqual uses each cell's Equals, so boxed 1 (int) and 1L (long)
				// differ, while DBNull matches DBNull. Two tables with no rows are always equal.
				if (dataTable1.Rows[i].ItemArray.SequenceEqual(dataTable2.Rows[i].ItemArray) == false) {
                    return false;
                }
			}
			return true;
		}
	}
}
