/*
 * Names six positions: three along the top edge and three along the bottom.
 */
using UnityEngine;

namespace mset
{
	public enum Corner
	{
		TopLeft,
		TopRight,
		TopCenter,
		BottomLeft,
		BottomRight,
		BottomCenter,
	}
}
