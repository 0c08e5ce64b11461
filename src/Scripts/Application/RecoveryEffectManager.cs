/*
 * Animates floating numbers. AddEffect queues a number at a screen point with a start delay.
 * Update advances each effect's timer, moves it up at 50 units per second once its delay has
 * passed, fades it over the last 0.3 s of its 0.7 s life and removes it when that life is over.
 * Draw shows only effects whose delay has passed. Init must run first, because it creates the
 * shared list that every other method uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecoveryEffectManager
{
	public const float TimeDisappear	= 0.3f;
	public const float TimeMax			= 0.7f;
	
	private class Effect
	{
		public int point;
		
		public Vector2 posOrigin;
		public Vector2 posOffset;
		public Vector2 vel;
		
		public float delay;
		public float timer;
		
		public float timeDisappear;
		public float timeMax;
		
		public Color color;
		public float alpha;
	}
	
	private static List<Effect> effectList;
	
	
	
	public static void Init ()
	{
		effectList = new List<Effect> ();
	}
	
	public static void Update ()
	{
		// Expired effects are collected here and removed after the loop, because removing from
		// effectList inside the foreach would break the enumeration.
		List<Effect> removeList = new List<Effect> ();
		
		foreach (Effect effect in effectList)
		{
			effect.timer += Time.deltaTime;
			
			// The timer is clamped at the end of the effect's life. The effect still gets this
			// frame's alpha and movement before it is removed.
			if (effect.timer > effect.delay + effect.timeMax)
			{
				effect.timer = effect.delay + effect.timeMax;
				
				// Listからの除去リストへ追加
				removeList.Add (effect);
			}
			
			if (effect.timer < effect.delay)
			{
				continue;
			}
			
			if (effect.timer > effect.delay + effect.timeMax - effect.timeDisappear)
			{
				// Example: with delay 0 and timer 0.55, alpha = (0 + 0.7 - 0.55) / 0.3 = 0.5. At
				// 0.7 it reaches 0.
				effect.alpha = (effect.delay + effect.timeMax - effect.timer) / effect.timeDisappear;
			}
			
			// 加速度と時間計算
			effect.posOffset += effect.vel * Time.deltaTime;
		}
		
		
		// Listから除去
		foreach (Effect effect in removeList)
		{
			effectList.Remove (effect);
		}
	}
	
	public static void Draw ()
	{
		foreach (Effect effect in effectList)
		{
			if (effect.timer < effect.delay)
			{
				continue;
			}
			
			// The number and its black outline share the same alpha, so both fade together at font
			// size 40, centred on the moved position.
			GUIHelper.LabelOutline (effect.posOrigin + effect.posOffset, string.Empty + effect.point, 40, ColorHelper.ColorByAlpha (effect.color, effect.alpha), ColorHelper.ColorByAlpha (Color.black, effect.alpha), GUIHelper.TextAlign.Center, false, false);
		}
	}
	
	public static void AddEffect (int point, float targetX, float targetY, float delay)
	{
		Effect effect = new Effect ();
		effect.point = point;
		effect.posOrigin = new Vector2 (targetX, targetY);
		effect.posOffset = Vector2.zero;
		// Negative y moves the number up the screen, 0.7 s × 50 = 35 units over a full life.
		effect.vel = new Vector2 (0f, -50f);
		effect.delay = delay;
		effect.timer = 0f;
		effect.timeDisappear = TimeDisappear;
		effect.timeMax = TimeMax;
		effect.color = Colors.RecoveryEffect;
		effect.alpha = 1f;
		
		
		
		effectList.Add (effect);
	}
}
