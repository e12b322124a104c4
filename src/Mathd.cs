/*
 * Linear interpolation between doubles with t clamped to 0–1, snapping to b within 0.01.
 */
using UnityEngine;

public class Mathd {

	public static double Lerp(double a, double b, float t) {

		t = Mathf.Clamp01(t);
		double val = a + t * (b - a);

		if (System.Math.Abs(b - val) < 0.01)
			val = b;

		return val;
	}
}
