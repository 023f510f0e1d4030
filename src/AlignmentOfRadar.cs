/*
 * Enumerates six screen anchor positions, top and bottom corners and middles, plus None at zero.
 */
using UnityEngine;

public enum AlignmentOfRadar {
	None,									//0
	LeftTop,								//1
	RightTop,								//2
	LeftBot,								//3
	RightBot, 								//4
	MiddleTop,								//5
	MiddleBot								//6
}
