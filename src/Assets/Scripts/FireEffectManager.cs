/*
 * Animates fireball sprites flying along cubic Bezier curves. Init loads the texture and creates
 * the list, and must run first. Both Add methods build a curve from a source to a target, with the
 * control points bowed to one side. Update advances each fire's timer, plays the fire sound once
 * when its delay passes and removes it after delay plus timeMax (0.4 s). Draw places the sprite at
 * the matching point on the curve.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireEffectManager
{
    #region 定義

    public const float TimeMax = 0.4f;

    #endregion

    #region パブリックで公開される静的メソッド

    public static void Init()
    {
        fireImage = Resources.Load<Texture2D>("Images/Effect/fire");

        fireList = new List<Fire>();
    }

    public static void Update()
    {
        List<Fire> removeList = new List<Fire>();

        foreach(Fire fire in fireList)
        {
            fire.timer += Time.deltaTime;

            // isAlreadySE makes the sound play exactly once, on the first frame the timer passes
            // the delay.
            if(!fire.isAlreadySE)
            {
                if(fire.timer > fire.delay)
                {
                    SE.Play(SE.ID.Fire);
                    fire.isAlreadySE = true;
                }
            }

            if(fire.timer > fire.delay + fire.timeMax)
            {
                fire.timer = fire.delay + fire.timeMax;
                removeList.Add(fire);
            }
        }

        foreach(Fire fire in removeList)
        {
            fireList.Remove(fire);
        }
    }

    public static void Draw()
    {
        foreach(Fire fire in fireList)
        {
            // 未来の時刻なら次
            if(fire.timer < fire.delay)
            {
                continue;
            }

            // Normalized progress runs from 0 at the delay to 1 at delay plus timeMax; a fire with
            // timer 0.3, delay 0.1 and timeMax 0.4 is drawn at 0.5.
            float time = (fire.timer - fire.delay) / fire.timeMax;
            Vector3 pos = fire.bezier.GetPointAtTime(time);

            GUIHelper.DrawTexture(new Rect(pos.x - fire.size/2, pos.y - fire.size/2, fire.size, fire.size), fireImage);
        }
    }

    public static void AddFirePlayerByTarget(bool isOwn, float targetX, float targetY, float delay)
    {
        Rect rect = GUIHelper.GetScreenAreaRect();

        Fire fire = new Fire();

        float posSrcX, posSrcY;
        // Own fires start 50 px below the bottom edge and opponent fires 50 px above the top, both
        // centered horizontally.
        if(isOwn)
        {
            posSrcX = rect.width / 2;
            posSrcY = rect.height + 50;
        }
        else
        {
            posSrcX = rect.width / 2;
            posSrcY = -50;
        }

        float ax = targetX - posSrcX;
        float ay = targetY - posSrcY;
        int side = (posSrcX > targetX ? 1 : -1);

        // Crossing (ax, ay, 0) with (0, 0, side) gives the perpendicular (ay·side, -ax·side),
        // which is then normalized. side flips with which side of the source the target lies on.
        // If source and target coincide the vector is zero and the path is straight.
        Vector3 vec = Vector3.Cross(new Vector3(ax, ay, 0), new Vector3(0, 0, side)).normalized;

        // 横の出っ張り具合
        float valW = 100;

        Vector3 valWv = vec * valW;
        // たて横の出っ張り具合
        Vector3 valWHv = vec * valW * 1.3f;

        Vector3 spos = new Vector3(posSrcX, posSrcY);
        // Control points sit at 1/3 and 2/3 of the straight line, pushed 130 px and 100 px along
        // the perpendicular, so the curve bows out more near its start.
        Vector3 cpos1 = new Vector3(posSrcX + ax / 3 + valWHv.x, posSrcY + ay / 3 + valWHv.y);
        Vector3 cpos2 = new Vector3(posSrcX + ax * 2 / 3 + valWv.x, posSrcY + ay * 2 / 3 + valWv.y);
        Vector3 epos = new Vector3(targetX, targetY);

        fire.bezier = new Bezier(spos, cpos1, cpos2, epos);
        fire.delay = delay;
        fire.timer = 0;
        fire.timeMax = TimeMax;
        fire.size = 48;

        fireList.Add(fire);
    }

    public static void AddFireTargetByTarget(float targetX1, float targetY1, float targetX2, float targetY2, float delay)
    {
        Fire fire = new Fire();

        float posSrcX = targetX1;
        float posSrcY = targetY1;
        float posDstX = targetX2;
        float posDstY = targetY2;

        float ax = posDstX - posSrcX;
        float ay = posDstY - posSrcY;
        int side = (posSrcX > posDstX ? 1 : -1);

        Vector3 vec = Vector3.Cross(new Vector3(ax, ay, 0), new Vector3(0, 0, side)).normalized;

        // 横の出っ張り具合
        float valW = 100;

        Vector3 valWv = vec * valW;
        // たて横の出っ張り具合
        Vector3 valWHv = vec * valW * 1.3f;

        Vector3 spos = new Vector3(posSrcX, posSrcY);
        Vector3 cpos1 = new Vector3(posSrcX + ax / 3 + valWHv.x, posSrcY + ay / 3 + valWHv.y);
        Vector3 cpos2 = new Vector3(posSrcX + ax * 2 / 3 + valWv.x, posSrcY + ay * 2 / 3 + valWv.y);
        Vector3 epos = new Vector3(posDstX, posDstY);

        fire.bezier = new Bezier(spos, cpos1, cpos2, epos);
        fire.delay = delay;
        fire.timer = 0;
        fire.timeMax = TimeMax;
        fire.size = 48;

        fireList.Add(fire);
    }

    #endregion

    #region プライベートで公開される静的変数

    private class Fire
    {
        public Bezier bezier;
        public float delay;
        public float timer;
        public float timeMax;
        public float size;
        public bool isAlreadySE;
    }

    private static Texture2D fireImage;
    private static List<Fire> fireList;

    #endregion
}
