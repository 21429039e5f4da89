using System.Collections.Generic;

/// <summary>
/// Orders strings with their digit runs compared as numbers, so "Phase2" comes before "Phase10".
/// Text runs compare ordinally; equal numbers with more leading zeros come later.
/// </summary>
public class NaturalStringComparer : IComparer<string>
{
	public int Compare(string x, string y)
	{
		if(x == null || y == null)
		{
			return string.CompareOrdinal(x, y);
		}

		int i = 0;
		int j = 0;
		while(i < x.Length && j < y.Length)
		{
			if(char.IsDigit(x[i]) && char.IsDigit(y[j]))
			{
				int iStart = i;
				int jStart = j;
				while(i < x.Length && char.IsDigit(x[i])) i++;
				while(j < y.Length && char.IsDigit(y[j])) j++;

				string xNumber = x.Substring(iStart, i - iStart).TrimStart('0');
				string yNumber = y.Substring(jStart, j - jStart).TrimStart('0');
				// The longer number without leading zeros is the larger one; same length compares
				// digit by digit.
				if(xNumber.Length != yNumber.Length)
				{
					return xNumber.Length - yNumber.Length;
				}
				int result = string.CompareOrdinal(xNumber, yNumber);
				if(result != 0)
				{
					return result;
				}
				if(i - iStart != j - jStart)
				{
					return (i - iStart) - (j - jStart);
				}
			}
			else
			{
				if(x[i] != y[j])
				{
					return x[i] - y[j];
				}
				i++;
				j++;
			}
		}
		return (x.Length - i) - (y.Length - j);
	}
}
