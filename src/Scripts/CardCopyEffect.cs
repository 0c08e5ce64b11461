/*
 * Plays a timed effect that turns one card into a copy of another. StartCopyCard stores both cards
 * in shared static fields and starts a coroutine on the active screen. Update and Draw drive the
 * base card only while it is set, and the coroutine clears both fields at its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardCopyEffect
{
	static Card selectedCard = null;

	static Card baseCard = null;
	public static void Update()
	{
		if (null != baseCard)
		{
			baseCard.Update();
		}
	}
	public static void Draw()
	{
		if (null != baseCard)
		{
			baseCard.DrawGameCard(true);
		}
	}
	
	public static void StartCopyCard(Card _baseCard, Card _selectedCard)
	{
		baseCard = _baseCard;
		selectedCard = _selectedCard;
		BaseScreen.GetActiveScreen().StartCoroutine(StartCopyCardCoroutine());
	}
	
	static IEnumerator StartCopyCardCoroutine()
	{
		baseCard.owner.hand.RemoveCard(baseCard);
		baseCard.isSummonDrank = true;
		baseCard.controller = baseCard.owner;
		baseCard.LerpRotateTo(0);
		
		SE.Play(SE.ID.Deal);
		yield return new WaitForSeconds(0.2f);
		baseCard.MoveTo(selectedCard.pos);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.2f);
		SE.Play(SE.ID.Click);
		baseCard.Shake();
		// Takes the target's total values, and hpMax is set too so the copy starts at full health.
		baseCard.st = selectedCard.totalSt;
		baseCard.hp = baseCard.hpMax = selectedCard.totalHp;
		yield return new WaitForSeconds(0.5f);
		baseCard.owner.field.AddCard(baseCard);
		yield return new WaitForSeconds(0.5f);
		baseCard.SetMode(Card.Mode.Normal);
		baseCard = null;
		selectedCard = null;
	}
}
