using UnityEngine;

/// <summary>
/// Shared helpers: finding a child by name and the seeded draws that lay the track.
/// </summary>
public class CommonFunction
{
	// State of the track's generator: every RandomSeed draw moves it on, so the same start seed
	// lays the same track.
	public static int iFixedRandomSeed;

	/// <summary>
	/// Depth first below aParent (aParent itself is not checked); null when no child has that name.
	/// </summary>
	public static Transform FindChild(Transform aParent, string aName) {
		if (aParent == null) {return null;}
		for (int aI=0;aI<aParent.childCount;aI++) {
			Transform lChild = aParent.GetChild(aI);
			if (lChild.name == aName) {return lChild;}
			lChild = FindChild(lChild, aName);
			if (lChild != null) {return lChild;}
		}
		return null;
	}

	// One step of a 32-bit linear congruential generator from aSeed; the new state becomes
	// iFixedRandomSeed, the result is its top 24 bits.
	private static uint NextSeed(int aSeed) {
		uint lNext = unchecked((uint)aSeed * 1664525u + 1013904223u);
		iFixedRandomSeed = unchecked((int)lNext);
		return lNext >> 8;
	}

	/// <summary>
	/// A float in [aMin, aMax) drawn from aSeed.
	/// </summary>
	public static float RandomSeed(float aMin, float aMax, int aSeed) {
		return aMin + (aMax - aMin) * (NextSeed(aSeed) / 16777216f);
	}

	/// <summary>
	/// An index of aWeight drawn from aSeed with chance proportional to its weight, e.g. {1, 3}
	/// gives 1 three times in four; 0 when no weight is positive.
	/// </summary>
	public static int RandomSeed(int[] aWeight, int aSeed) {
		uint lDraw = NextSeed(aSeed);
		long lTotal = 0;
		for (int aI=0;aI<aWeight.Length;aI++) {
			if (aWeight[aI] > 0) {lTotal += aWeight[aI];}
		}
		if (lTotal <= 0) {return 0;}
		long lRoll = (lDraw * lTotal) >> 24;
		for (int aI=0;aI<aWeight.Length;aI++) {
			if (aWeight[aI] <= 0) {continue;}
			if (lRoll < aWeight[aI]) {return aI;}
			lRoll -= aWeight[aI];
		}
		return aWeight.Length - 1;
	}
}
