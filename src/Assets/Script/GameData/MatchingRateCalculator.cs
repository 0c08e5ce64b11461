/*
 * Computes the rating change for a match from the winner's and loser's ratings.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////
// レートＣ計算クラス 
////////////////////////////////////////////////////////////////

public class MatchingRateCalculator {
		
	public MatchingRateCalculator(){

	}

static public int CalculateDeltaRate( int winR , int loseR )
	{
			// For example, winR 1500 and loseR 1600 give 16 + 4 = 20, which is then clamped to the
			// range 1 to 31.
			int delta = 16 + (int)( ( loseR - winR) * 0.04f );
			//最小値１　最大値３１
			if( delta < 1 ) delta = 1;
			if( delta > 31 ) delta = 31;
		return delta;
	}
}
