/*
 * Keeps a list of emotion icons, each of which slides toward a target, grows from 4×4 to 96×96 and
 * then fades. AddEmotion spawns a new icon set horizontally apart from the latest one, rising from
 * below the screen for the own side and dropping from above for the opponent. Update advances
 * every icon and removes those that became inactive. Init must run first to create the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmotionManager
{
    #region パブリックで公開される静的メソッド

    public static void Init()
    {
        emotionList = new List<Emotion>();
    }

    public static void Update()
    {
        // 消すリストに追加する
        List<Emotion> removeList = new List<Emotion>();
        foreach(Emotion emotion in emotionList)
        {
            emotion.Update();

            if(!emotion.isActive)
            {
                removeList.Add(emotion);
            }
        }

        // リストから削除
        foreach(Emotion emotion in removeList)
        {
            emotionList.Remove(emotion);
        }
    }

    public static void Draw()
    {
        foreach(Emotion emotion in emotionList)
        {
            emotion.Draw();
        }
    }

    public static void AddEmotion(bool isOwn, int index)
    {
        float lastPosX = 0;
        // Passes the latest icon's x so the new one is placed at least Width away from it; with an
        // empty list, 0 is used.
        if(emotionList.Count > 0)
        {
            lastPosX = emotionList[emotionList.Count - 1].pos.x;
        }
        emotionList.Add(new Emotion(isOwn, index, lastPosX));
    }

    #endregion

    #region プライベートなクラス

    private class Emotion
    {
        public const float WidthMin = 4;
        public const float HeightMin = 4;
        public const float Width = 96;
        public const float Height = 96;

        public bool isActive;
        public int index;
        public float timer;

        public Vector2 pos;
        public Vector2 posTarget;
        public Vector2 size;
        public Vector2 sizeTarget;
        public float alpha = 1.0f;
        public float alphaTarget = 1.0f;

        public Emotion(bool isOwn, int index, float lastPosX)
        {
            isActive = true;
            this.index = index;
            this.timer = 0;

            Rect rect = GUIHelper.GetScreenAreaRect();

            float width = 250;
            float x = lastPosX;
            // x starts equal to lastPosX, so the loop always draws at least once and repeats until
            // the gap reaches 96. With a screen center of 320 the range is 195 to 445, and a last
            // x of 300 needs x ≤ 204 or ≥ 396.
            while(Mathf.Abs(x - lastPosX) < Width)
            {
                x = Random.Range(rect.center.x - width/2, rect.center.x + width/2);
            }

            if(isOwn)
            {
                pos = new Vector2(x, rect.height + 24);
                // Random.Range with ints excludes the max, so the own icon stops 78 to 97 px above
                // the bottom edge, having started 24 px below it.
                posTarget = new Vector2(x, (rect.height - (48 + Random.Range(30, 50))));
            }
            else
            {
                pos = new Vector2(x, -24);
                posTarget = new Vector2(x, 48 + Random.Range(30, 50));
            }

            size = new Vector2(WidthMin, HeightMin);
            sizeTarget = new Vector2(Width, Height);
        }

        public void Update()
        {
            if(!isActive)
            {
                return;
            }

            // Checked before this frame's fade step, so the icon turns inactive one frame after
            // alpha reaches 0.
            if(alpha <= 0)
            {
                isActive = false;
            }

            // 指定の時間が経過したら、削除する方向に遷移
            timer += Time.deltaTime;
            if(timer >= 0.6f)
            {
                // After 0.6 s alpha falls at 3 per second, so an icon fades from 1 to 0 in about
                // 0.33 s and lives roughly 0.93 s.
                alphaTarget = 0;
            }

            pos = FloatHelper.Lerp(pos, posTarget, 8 * Time.deltaTime, 5);
            size = FloatHelper.Lerp(size, sizeTarget, 12 * Time.deltaTime, 5);

            float alphaSpeed = 3f;
            if(alpha < alphaTarget)
            {
                alpha += alphaSpeed * Time.deltaTime;
                if (alpha > alphaTarget)
                {
                    alpha = alphaTarget;
                }
            }
            else if (alpha > alphaTarget)
            {
                alpha -= alphaSpeed * Time.deltaTime;
                if (alpha < alphaTarget)
                {
                    alpha = alphaTarget;
                }
            }
        }

        public void Draw()
        {
            if(!isActive)
            {
                return;
            }

            float width = size.x;
            float height = size.y;
            float x = pos.x - width/2;
            float y = pos.y - height/2;
        }
    }

    private static List<Emotion> emotionList;

    #endregion
}
