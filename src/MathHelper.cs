/*
 * Static float and double helpers for normalizing angles, converting between degrees and radians,
 * finding the angle from one point to another, and truncating decimals toward zero.
 */
using System;
using UnityEngine;

public class MathHelper {
	//
	//  角度の正規化
	//  input
	//      angle   正規化したい角度値(ラジアン）
	//  output
	//      0.0<=output<PI*2.0
	//
	public static float ClampAngle(float angle) {
		// Steps by whole turns, so inputs far outside 0 to 2π take many iterations.
		for ( ;angle<0.0f; angle+=(Mathf.PI*2.0f)) ;
		for ( ;angle>=(Mathf.PI*2.0f); angle-=(Mathf.PI*2.0f)) ;
		return angle;
	}

	public static float DegreeToRadian(float angle) {
		return angle*Mathf.PI/180.0f;
	}

	public static float RadianToDegree(float angle) {
		return angle*180.0f/Mathf.PI;
	}

	public static float GetPositionDegree(Vector2 _from, Vector2 _to) {
		Vector2 _dis = _to - _from;
		// Atan2 gives degrees from -180 to 180, measured from +x; from (0,0) to (0,1) the result
		// is 90.
		return RadianToDegree(Mathf.Atan2(_dis.y, _dis.x));
	}

	//
	//  小数点以下切り捨て
	//

	public static double ToRoundDown(double dValue, int iDigits) {	
		double dCoef = System.Math.Pow(10d, iDigits);		
		// Truncates toward zero: 1.239 with 2 digits gives 123.9, floored to 123, then 1.23;
		// -1.239 gives ceiling(-123.9) = -123, then -1.23.
		return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef : 
							System.Math.Ceiling(dValue * dCoef) / dCoef;
	}
}
