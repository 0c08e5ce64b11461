/*
 * Animates floating damage numbers in GUI coordinates. Init must run before AddDamage, Update or
 * Draw, because it creates the shared list. Each entry waits out its delay, hops upward, falls
 * under a constant pull and bounces at its origin. It is removed once timer passes delay plus
 * timeMax, which is 0.5 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageEffectManager
{
    #region 定義

    public const float TimeMax = 0.5f;

    #endregion

    #region パブリックで公開される静的メソッド

    public static void Init()
    {
        damageList = new List<Damage>();
    }

    public static void Update()
    {
        // Finished entries are collected and removed after the loop, because removing from a List
        // during foreach would throw.
        List<Damage> removeList = new List<Damage>();

        foreach(Damage damage in damageList)
        {
            damage.timer += Time.deltaTime;

            if(damage.timer > damage.delay + damage.timeMax)
            {
                damage.timer = damage.delay + damage.timeMax;
                removeList.Add(damage);
            }

            if(damage.timer < damage.delay)
            {
                continue;
            }

            // Velocity starts at (40, -200) and gains 2000 per second downward, so the first hop
            // peaks about 10 px above the origin (200²/4000) after 0.1 s.
            damage.posOffset += damage.vel * Time.deltaTime;
            damage.vel.y += 2000 * Time.deltaTime;

            // When the number falls back past its origin, it is snapped to y 0 and sent up again
            // with 75% of its speed.
            if(damage.posOffset.y > 0f && damage.vel.y > 0f)
            {
                damage.posOffset.y = 0;
                damage.vel.y =- damage.vel.y * 0.75f;
            }
        }

        foreach(Damage damage in removeList)
        {
            damageList.Remove(damage);
        }
    }

    public static void Draw()
    {
        foreach(Damage damage in damageList)
        {
            if(damage.timer < damage.delay)
            {
                continue;
            }

            GUIHelper.LabelOutline(
                damage.posOrigin + damage.posOffset,
                "" + damage.damage,
                40,
                Color.red,
                Color.black,
                GUIHelper.TextAlign.Center,
                false,
                false);
        }
    }

    public static void AddDamage(int damage, float targetX, float targetY, float delay)
    {
        Damage _damage = new Damage();

        _damage.damage = damage;

        _damage.posOrigin = new Vector2(targetX, targetY);
        _damage.posOffset = Vector2.zero;
        _damage.vel = new Vector2(40, -200);

        _damage.delay = delay;
        _damage.timer = 0;
        _damage.timeMax = TimeMax;

        damageList.Add(_damage);
    }

    #endregion

    #region プライベートで公開される静的変数

    private class Damage
    {
        public int damage;

        public Vector2 posOrigin;
        public Vector2 posOffset;
        public Vector2 vel;

        public float delay;
        public float timer;
        public float timeMax;
    }

    private static List<Damage> damageList;

    #endregion
}
