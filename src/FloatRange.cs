/*
 * A serializable pair of float bounds; the constructor stores them as given.
 */
using System;

[Serializable]
public struct FloatRange {
	public float Min;
	public float Max;

	public FloatRange( float min, float max ) {
		Min = min;
		Max = max;
	}
}
