/*
 * Three control-point modes declared in the PlaygroundSplines namespace.
 */
using UnityEngine;

namespace PlaygroundSplines {
	public enum BezierControlPointMode {
		Aligned,
		Mirrored,
		Free
	}
}
