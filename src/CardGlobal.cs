/*
 * Holds the game's settings, player records, market set texts and heart counter as static fields
 * shared by the whole program, and moves them to and from Unity PlayerPrefs. Load reads each key,
 * first writing the field's current value when the key is missing, so field initializers act as
 * first-run defaults; Save writes back the same keys apart from the rate version. Load must run
 * before Save or any market set helper, since it creates the two lists they index. Hearts refill
 * one per 20 minutes up to 3, and a reservation count kept in memory holds hearts back during
 * matching until UseHeart commits them.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class CardGlobal
{
    public enum GameMode
    {
        チュートリアル,
        CPUと練習,
        マッチング対戦,
        ルーム対戦,
    }

    /// <summary>
    /// Persisted as its integer value (Random 0, First 1, Second 2), so reordering the members
    /// changes the meaning of saved settings; GetMoveString shows the random text for any value
    /// other than First or Second.
    /// </summary>
    public enum Move
    {
        Random,
        First,
        Second,
    }


    /// <summary>
    /// GetSavedScreenSize has distinct sizes only for 0, 1 and 2 and treats any other number, 3 and
    /// 4 included, as 640 by 400.
    /// </summary>
    public const int ScreenSizeNoMax = 4; //画面サイズ番号の最大値

    public static GameMode gameMode;                        //ゲームモード

    private static Vector2 deviceScreenSize;                //端末の画面サイズ

    /// <summary>
    /// Both lists stay null until Load creates them with exactly eight entries, where index i
    /// matches the PlayerPrefs keys marketSetNote plus i and marketSetName plus i.
    /// </summary>
    public static List<string> marketSetNoteList;           //マーケットセットの内容
    public static List<string> marketSetNameList;           //マーケットセットの名前

    public static string guid = "The guid";        //ゲームをインストールしたときに作成したGUID
    public static string roomName = "The room";    //自分の部屋名
    public static string playerName = "No name";   //プレイヤー名
    public static string password = String.Empty;  //パスワード

    public static int matchingCount = 0;        //マッチングよく行くメニュー表示のためのカウント

    public static int bootCount = 0;            //ゲームを起動した回数（広告を出すか出さないか判断する用）
    

    public static bool isFirstGuide2 = false;          //２回目のマッチングを開始してますか？
    public static bool isRecordPlayMovie = false;      //実況状態で対戦動画を自動保存しますか
    public static bool isTurnEndConrirm = false;       //ターンエンドボタンを2回押さないと反応しないモードですか
    public static bool isAttackConrirm = false;        //モンスター攻撃アイコンを2回押さないと反応しないモードですか
    public static bool isRoomTimeLimit = true;         //時間制限はありか
    public static Move roomMove = Move.Random;          //ルーム対戦時の先攻後攻選択
    public static int roomMarketCardNumByOne = 4;       //ルームの対戦相手が出品する商品カードの数（1種類あたり）
    public static int roomLife = 25;                    //ルーム対戦時のライフ数（初期値は25）

    public static bool switchSE = true;                 //効果音スイッチ
    public static bool switchBGM = true;                //音楽スイッチ
    public static float volumeBGM = 0.6f;               //音楽音量（0.0～1.0）
    public static float volumeSE = 0.8f;                //効果音音量（0.0～1.0）

    //-----以下、運営からのお知らせで場合によって飛ばす可能性があるため、
    //-----リセットしないで初期値を指定してください
    public static bool isEmotionButton = true; //エモーションボタンはデフォルト表示

    /// <summary>
    /// Passed as the refresh rate argument of Screen.SetResolution in SetScreenResolution.
    /// </summary>
    public static int frameRate = 60;        //画面のデフォルトフレームレート（60固定）
    public static int backNo = 0;            //背景を指定
    public static int screenSizeNo = 0;      //画面のデフォルト解像度

    public static int matchingWin = 0;           //マッチング戦での勝利数
    public static int matchingLose = 0;          //マッチング戦での敗北数
    public static int matchingDraw = 0;          //マッチング戦での引き分け数
    public static int matchingDisconnect = 0;    //マッチング戦での切断数

    public static bool matchingDisconnectReserved = false;    //マッチング戦での切断数反映（反映失敗したら次回リトライ）

    /// <summary>
    /// Load overwrites this with the stored version as read before its reset check, so on a first
    /// run the field keeps this initial text while the stored version becomes "6.0".
    /// </summary>
    public static string matchingRateVer = "4.5";    //レートを新しくしたらverを上げる。verが古いとレートはリセットされる
    public static int matchingRate = 1500;          //マッチングレート値

    public static bool matchingRatePenaltyFlag = false;       //マッチングレート大幅ペナルティが有効か

    /// <summary>
    /// -1 means no set chosen yet; GetLastUseMarketSetNote returns an empty string for it.
    /// </summary>
    public static int lastUseMarketSetIndex = -1;    //最後に使ったデッキセットの番号
    public static string langageSave = String.Empty;         //設定言語（空文字のとき使っておらず、"日本語"などのときは使っている。値はCardLangageと対応している。）

    /// <summary>
    /// Not clamped by Load or AddHeart; UpdateHeartRecovery cuts it back into 0 to 3.
    /// </summary>
    public static int heartNum = 3;               //ハートの所持数（最大3）
    /// <summary>
    /// Held in memory only: Load and Save never touch it, and UseHeart clears it.
    /// </summary>
    public static int provisionalUseHeartNum = 0; //マッチング待ち中にハートを暫定フラグ数
    /// <summary>
    /// Written as invariant-culture text and parsed back with the same culture by the heart
    /// methods, so the stored form does not depend on the device locale.
    /// </summary>
    public static string lastHeartRecoveryDateTime = System.DateTime.Now.ToString(CultureInfo.InvariantCulture);    //最後に補充を始めた日時
    /// <summary>
    /// Set by ProvisionalUseHeart and read only by GetNextRecoveryTimeText; Load and Save do not
    /// persist it.
    /// </summary>
    public static string lastHeartProvisionalUseDateTime = System.DateTime.Now.ToString(CultureInfo.InvariantCulture);    //最後に暫定フラグを建てた日時

    public static CardLangage langage = CardLangage.Japanese;		//表示言語（日本語、英語など）


    public static NetworkPlayerData playerDataOwn = null;       //自分のプレイヤーデータ

    public static NetworkPlayerData playerDataOpponent = null;  //対戦相手のプレイヤーデータ

    public static int admobBannerRate = 50; //admobバーナーの表示割合（％）
    public static int appcBannerRate = 50;  //appcバーナーの表示割合（％）

    /// <summary>
    /// Records the screen width and height as they are at the moment of the call.
    /// </summary>
    public static void Init()
    {
        deviceScreenSize = new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// Every setting follows the same steps: if its key is missing, store the field's current
    /// value, then read the key back, so a first run persists the initializer and later runs take
    /// the stored value.
    /// </summary>
    public static void Load()
    {
        // GetString returns an empty string for a missing key, so a first run lands in the
        // fallback below; the password keeps an empty value either way.
        playerName = PlayerPrefs.GetString("playerName");
        if (playerName == null || playerName == String.Empty)
        {
            playerName = "No name";
        }

        password = PlayerPrefs.GetString("password");
        if (password == null || password == String.Empty)
        {
            password = String.Empty;
        }

        // These reads have no default step: a missing int key reads as 0, so both counters and
        // isFirstGuide2 start at 0 or false on a first run.
        matchingCount = PlayerPrefs.GetInt("matchingCount");

        bootCount = PlayerPrefs.GetInt("bootCount");

        isFirstGuide2 = (PlayerPrefs.GetInt("isFirstGuide2") != 0) ? true : false;

        if (!PlayerPrefs.HasKey("isRecordPlayMovie"))
        {
            PlayerPrefs.SetInt("isRecordPlayMovie", (isRecordPlayMovie) ? 1 : 0);
        }
        isRecordPlayMovie = (PlayerPrefs.GetInt("isRecordPlayMovie") != 0) ? true : false;
        if (!PlayerPrefs.HasKey("isTurnEndConrirm"))
        {
            PlayerPrefs.SetInt("isTurnEndConrirm", (isTurnEndConrirm) ? 1 : 0);
        }
        isTurnEndConrirm = (PlayerPrefs.GetInt("isTurnEndConrirm") != 0) ? true : false;
        if (!PlayerPrefs.HasKey("isAttackConrirm"))
        {
            PlayerPrefs.SetInt("isAttackConrirm", (isAttackConrirm) ? 1 : 0);
        }
        isAttackConrirm = (PlayerPrefs.GetInt("isAttackConrirm") != 0) ? true : false;
        if (!PlayerPrefs.HasKey("isRoomTimeLimit"))
        {
            PlayerPrefs.SetInt("isRoomTimeLimit", (isRoomTimeLimit) ? 1 : 0);
        }
        isRoomTimeLimit = (PlayerPrefs.GetInt("isRoomTimeLimit") != 0) ? true : false;
        if (!PlayerPrefs.HasKey("roomMove"))
        {
            PlayerPrefs.SetInt("roomMove", (int)roomMove);
        }
        // The stored integer is cast straight to Move without a range check.
        roomMove = (Move)PlayerPrefs.GetInt("roomMove");
        if (!PlayerPrefs.HasKey("roomMarketCardNumByOne"))
        {
            PlayerPrefs.SetInt("roomMarketCardNumByOne", roomMarketCardNumByOne);
        }
        roomMarketCardNumByOne = PlayerPrefs.GetInt("roomMarketCardNumByOne");
        if (!PlayerPrefs.HasKey("roomLife"))
        {
            PlayerPrefs.SetInt("roomLife", roomLife);
        }
        roomLife = PlayerPrefs.GetInt("roomLife");

        if (!PlayerPrefs.HasKey("switchSE"))
        {
            PlayerPrefs.SetInt("switchSE", (switchSE) ? 1 : 0);
        }
        switchSE = (PlayerPrefs.GetInt("switchSE") != 0) ? true : false;
        if (!PlayerPrefs.HasKey("switchBGM"))
        {
            PlayerPrefs.SetInt("switchBGM", (switchBGM) ? 1 : 0);
        }
        switchBGM = (PlayerPrefs.GetInt("switchBGM") != 0) ? true : false;
        if (!PlayerPrefs.HasKey("volumeBGM"))
        {
            PlayerPrefs.SetFloat("volumeBGM", volumeBGM);
        }
        volumeBGM = PlayerPrefs.GetFloat("volumeBGM");
        if (!PlayerPrefs.HasKey("volumeSE"))
        {
            PlayerPrefs.SetFloat("volumeSE", volumeSE);
        }
        volumeSE = PlayerPrefs.GetFloat("volumeSE");


        if (!PlayerPrefs.HasKey("isEmotionButton"))
        {
            PlayerPrefs.SetInt("isEmotionButton", (isEmotionButton) ? 1 : 0);
        }
        isEmotionButton = (PlayerPrefs.GetInt("isEmotionButton") != 0) ? true : false;

        //表示フレームレート(60固定)
        if (!PlayerPrefs.HasKey("frameRate"))
        {
            PlayerPrefs.SetInt("frameRate", frameRate);
        }
        frameRate = PlayerPrefs.GetInt("frameRate");

        //背景
        if (!PlayerPrefs.HasKey("backNo"))
        {
            PlayerPrefs.SetInt("backNo", backNo);
        }
        backNo = PlayerPrefs.GetInt("backNo");

        //ゲーム画面サイズ番号
        if (!PlayerPrefs.HasKey("screenSizeNo"))
        {
            PlayerPrefs.SetInt("screenSizeNo", screenSizeNo);
        }
        screenSizeNo = PlayerPrefs.GetInt("screenSizeNo");



        if (!PlayerPrefs.HasKey("matchingWin"))
        {
            PlayerPrefs.SetInt("matchingWin", matchingWin);
        }
        matchingWin = PlayerPrefs.GetInt("matchingWin");

        if (!PlayerPrefs.HasKey("matchingLose"))
        {
            PlayerPrefs.SetInt("matchingLose", matchingLose);
        }
        matchingLose = PlayerPrefs.GetInt("matchingLose");

        if (!PlayerPrefs.HasKey("matchingDraw"))
        {
            PlayerPrefs.SetInt("matchingDraw", matchingDraw);
        }
        matchingDraw = PlayerPrefs.GetInt("matchingDraw");

        if (!PlayerPrefs.HasKey("matchingDisconnect"))
        {
            PlayerPrefs.SetInt("matchingDisconnect", matchingDisconnect);
        }
        matchingDisconnect = PlayerPrefs.GetInt("matchingDisconnect");


        // First-run block: seeds the version, the current rate and a cleared disconnect flag.
        if (!PlayerPrefs.HasKey("matchingRateVer"))
        {
            //レートを新しくしたらverを上げる。verが古いとレートはリセットされる
            PlayerPrefs.SetInt("matchingDisconnectReserved", 0);
            PlayerPrefs.SetString("matchingRateVer", matchingRateVer);
            PlayerPrefs.SetInt("matchingRate", matchingRate);
        }
        matchingRateVer = PlayerPrefs.GetString("matchingRateVer");
        // Also runs on a first run, because the seeded version differs from "6.0"; it resets the
        // stored rate to the field's current value (1500 on a fresh start), clears the pending
        // disconnect flag and stores "6.0", so a rate saved under any other version is discarded
        // once and kept from then on.
        if (!PlayerPrefs.HasKey("matchingRate") || matchingRateVer != "6.0")
        {
            //レートを新しくしたらverを上げる。verが古いとレートはリセットされる
            PlayerPrefs.SetInt("matchingDisconnectReserved", 0);
            PlayerPrefs.SetString("matchingRateVer", "6.0");
            PlayerPrefs.SetInt("matchingRate", matchingRate);
        }
        matchingRate = PlayerPrefs.GetInt("matchingRate");

        // Usually already present because both blocks above write it; this only covers a store
        // holding a "6.0" rate but no flag.
        if (!PlayerPrefs.HasKey("matchingDisconnectReserved"))
        {
            PlayerPrefs.SetInt("matchingDisconnectReserved", (matchingDisconnectReserved) ? 1 : 0);
        }
        matchingDisconnectReserved = (PlayerPrefs.GetInt("matchingDisconnectReserved") != 0) ? true : false;


        // Rebuilt from scratch on every call, so calling Load again drops any unsaved edits to the
        // market sets.
        marketSetNoteList = new List<string>();
        marketSetNameList = new List<string>();
        for (int i = 0; i < 8; i++)
        {
            if (!PlayerPrefs.HasKey("marketSetNote" + i))
            {
                PlayerPrefs.SetString("marketSetNote" + i, String.Empty);
            }
            marketSetNoteList.Add(PlayerPrefs.GetString("marketSetNote" + i));
            // An empty stored name is replaced as well, so each slot gets a name; index 2 would
            // get "SET 3".
            if (!PlayerPrefs.HasKey("marketSetName" + i) || PlayerPrefs.GetString("marketSetName" + i) == String.Empty)
            {
                PlayerPrefs.SetString("marketSetName" + i, GetMarketSetNameInit(i));
            }
            marketSetNameList.Add(PlayerPrefs.GetString("marketSetName" + i));
        }
        if (!PlayerPrefs.HasKey("lastUseMarketSetIndex"))
        {
            PlayerPrefs.SetInt("lastUseMarketSetIndex", lastUseMarketSetIndex);
        }
        lastUseMarketSetIndex = PlayerPrefs.GetInt("lastUseMarketSetIndex");


        if (!PlayerPrefs.HasKey("langageSave"))
        {
            PlayerPrefs.SetString("langageSave", langageSave);
        }
        langageSave = PlayerPrefs.GetString("langageSave");


        if (!PlayerPrefs.HasKey("heartNum"))
        {
            PlayerPrefs.SetInt("heartNum", heartNum);
        }
        // Read without clamping; values above 3 from AddHeart survive until UpdateHeartRecovery
        // runs.
        heartNum = PlayerPrefs.GetInt("heartNum");

        if (!PlayerPrefs.HasKey("lastHeartRecoveryDateTime"))
        {
            PlayerPrefs.SetString("lastHeartRecoveryDateTime", lastHeartRecoveryDateTime);
        }
        lastHeartRecoveryDateTime = PlayerPrefs.GetString("lastHeartRecoveryDateTime");
    }

    /// <summary>
    /// Writes the in-memory fields under the keys Load uses. It indexes both lists 0 to 7, so it
    /// throws if Load has not created them. PlayerPrefs decides when the data reaches disk, since
    /// PlayerPrefs.Save is not called here.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetString("playerName", playerName);
        PlayerPrefs.SetString("password", password);

        PlayerPrefs.SetInt("matchingCount", matchingCount);

        PlayerPrefs.SetInt("bootCount", bootCount);

        PlayerPrefs.SetInt("isFirstGuide2", (isFirstGuide2) ? 1 : 0);

        PlayerPrefs.SetInt("isRecordPlayMovie", (isRecordPlayMovie) ? 1 : 0);
        PlayerPrefs.SetInt("isTurnEndConrirm", (isTurnEndConrirm) ? 1 : 0);
        PlayerPrefs.SetInt("isAttackConrirm", (isAttackConrirm) ? 1 : 0);
        PlayerPrefs.SetInt("isRoomTimeLimit", (isRoomTimeLimit) ? 1 : 0);
        PlayerPrefs.SetInt("roomMove", (int)roomMove);
        PlayerPrefs.SetInt("roomMarketCardNumByOne", roomMarketCardNumByOne);
        PlayerPrefs.SetInt("roomLife", roomLife);

        PlayerPrefs.SetInt("switchSE", (switchSE) ? 1 : 0);
        PlayerPrefs.SetInt("switchBGM", (switchBGM) ? 1 : 0);
        PlayerPrefs.SetFloat("volumeBGM", volumeBGM);
        PlayerPrefs.SetFloat("volumeSE", volumeSE);

        PlayerPrefs.SetInt("isEmotionButton", (isEmotionButton) ? 1 : 0);

        PlayerPrefs.SetInt("frameRate", frameRate);
        PlayerPrefs.SetInt("backNo", backNo);
        PlayerPrefs.SetInt("screenSizeNo", screenSizeNo);

        PlayerPrefs.SetInt("matchingWin", matchingWin);
        PlayerPrefs.SetInt("matchingLose", matchingLose);
        PlayerPrefs.SetInt("matchingDraw", matchingDraw);
        PlayerPrefs.SetInt("matchingDisconnect", matchingDisconnect);
        PlayerPrefs.SetInt("matchingDisconnectReserved", (matchingDisconnectReserved) ? 1 : 0);

        PlayerPrefs.SetInt("matchingRate", matchingRate);

        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetString("marketSetNote" + i, marketSetNoteList[i]);
            PlayerPrefs.SetString("marketSetName" + i, marketSetNameList[i]);
        }
        PlayerPrefs.SetInt("lastUseMarketSetIndex", lastUseMarketSetIndex);

        PlayerPrefs.SetString("langageSave", langageSave);


        PlayerPrefs.SetInt("heartNum", heartNum);
        PlayerPrefs.SetString("lastHeartRecoveryDateTime", lastHeartRecoveryDateTime);
    }

    /// <summary>
    /// Default slot name numbered from 1: index 0 gives "SET 1", index 7 gives "SET 8".
    /// </summary>
    public static string GetMarketSetNameInit(int index)
    {
        return "SET " + (index + 1);
    }

    //指定したインデックスのマーケットセット名を取得する
    public static string GetMarketSetName(int index)
    {
        // Falls back to the default name for a null or empty entry; an index outside 0 to 7 throws
        // from the list.
        string name = marketSetNameList[index];
        if (name == null || name == String.Empty)
        {
            name = GetMarketSetNameInit(index);
        }
        return name;
    }

    //指定したインデックスにマーケットセット名を設定する
    public static void SetMarketSetName(int index, string name)
    {
        // Stores the name as given, empty included; GetMarketSetName substitutes the default on
        // read and Load replaces an empty stored name.
        marketSetNameList[index] = name;
    }


    public static string GetLastUseMarketSetNote()
    {
        // The range check makes -1 and any stale index read as an empty note instead of throwing.
        if (lastUseMarketSetIndex < 0 || lastUseMarketSetIndex >= marketSetNoteList.Count)
        {
            return String.Empty;
        }
        return marketSetNoteList[lastUseMarketSetIndex];
    }
    public static void SetLastUseMarketSetIndex(int index)
    {
        // Stored without validation; GetLastUseMarketSetNote checks the range when reading.
        lastUseMarketSetIndex = index;
    }



    //保存値の画面サイズを取得する
    public static Vector2 GetSavedScreenSize()
    {
        // 0 gives 1280x800, 1 gives 960x600, 2 gives 800x500 and anything else 640x400; all four
        // keep a 16:10 ratio.
        if (screenSizeNo == 0)
        {
            return new Vector2(1280, 800);
        }
        else if (screenSizeNo == 1)
        {
            return new Vector2(960, 600);
        }
        else if (screenSizeNo == 2)
        {
            return new Vector2(800, 500);
        }
        else
        {
            return new Vector2(640, 400);
        }
    }

    //保存値の解像度を画面に反映する
    public static void SetScreenResolution()
    {
        Vector2 screenSize = GetSavedScreenSize();

        // Scales the current screen so its height equals the saved height while keeping the
        // device's own aspect ratio. Example: saved 960x600 on a 2560x1200 screen gives rate 0.5,
        // so width 1280 and height 600.
        float rate = screenSize.y / Screen.height;
        int width = (int)(Screen.width * rate);
        int height = (int)(Screen.height * rate);

        // Requests fullscreen at the scaled size.
        Screen.SetResolution(width, height, true, frameRate);
    }


    //先攻後攻選択時の文言
    public static string GetMoveString(Move move)
    {
        if (move == Move.First)
        {
            return CardStrings.GetString(CardStrings.ID.先攻, langage);
        }
        else if (move == Move.Second)
        {
            return CardStrings.GetString(CardStrings.ID.後攻, langage);
        }
        else
        {
            return CardStrings.GetString(CardStrings.ID.ランダム, langage);
        }
    }



    /// <summary>
    /// Hearts still free to reserve: the stored count minus those reserved during matching.
    /// Example: 3 stored and 1 reserved gives 2.
    /// </summary>
    public static int GetHeartNum()
    {
        return heartNum - provisionalUseHeartNum;
    }

    /// <summary>
    /// Reserves without saving and refuses, changing nothing, when more are asked for than
    /// GetHeartNum allows; reservations add up until UseHeart clears them.
    /// </summary>
    public static bool ProvisionalUseHeart(int useNum)
    {
        if (useNum <= GetHeartNum())
        {
            provisionalUseHeartNum += useNum;
            lastHeartProvisionalUseDateTime = System.DateTime.Now.ToString(CultureInfo.InvariantCulture);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Commits a spend against the stored count, not the reservation-adjusted one, drops every
    /// reservation and saves at once; refuses without change when the count is too small.
    /// </summary>
    public static bool UseHeart(int useNum)
    {
        if (useNum <= heartNum)
        {
            // Restarting the timer only from a full counter lets a partly refilled counter keep
            // its running 20-minute period.
            if (heartNum >= 3) //ハートが3のときだけ次のハート回復時刻が更新される
            {
                lastHeartRecoveryDateTime = System.DateTime.Now.ToString(CultureInfo.InvariantCulture);
            }

            heartNum -= useNum;
            provisionalUseHeartNum = 0;

            Save();
            
            return true;
        }

        return false;
    }

    public static void AddHeart(int addNum)
    {
        heartNum += addNum;

        Save();
    }

    //ハートの数を回復（最後にハートを回復し始めた日時との差が「ハート回復速度」以上なら回復）
    public static void UpdateHeartRecovery()
    {
        // Clamps into 0 to 3 first, so counts pushed past 3 by AddHeart are cut back here.
        if (heartNum < 0)
        {
            heartNum = 0;
        }
        if (heartNum > 3)
        {
            heartNum = 3;
        }

        if (heartNum < 3)
        {
            DateTime lastDateTime = DateTime.Parse(lastHeartRecoveryDateTime, CultureInfo.InvariantCulture);
            DateTime nowDateTime = DateTime.Now;
            TimeSpan span = nowDateTime.Subtract(lastDateTime);

            double minutes = span.TotalMinutes;
            // One heart per whole 20 minutes elapsed, with a sound when at least one is due.
            if (minutes >= 20)
            {
                SE.Play(SE.ID.Mana);

                // The cast applies before the division. Example: 47.5 minutes with 1 heart gives
                // addNum 2, so 3 hearts, and the timestamp moves 40 minutes forward, leaving 7.5
                // minutes counted toward the next heart.
                int addNum = (int)minutes / 20;
                heartNum += addNum;

                if (heartNum > 3)
                {
                    heartNum = 3;
                }

                //最終更新日時を回復した分だけ更新（現在日時ではない。余った分もカウントして次の回復に使用する。）
                lastHeartRecoveryDateTime = lastDateTime.AddMinutes(addNum * 20).ToString(CultureInfo.InvariantCulture);
                // Saved only when something was added, so a check with nothing due writes nothing.
                Save();
            }
        }
    }

    //次にハートが回復する日時を取得する
    public static DateTime GetHeartRecoveryDateTime()
    {
        // Time when the counter would be full: timestamp plus 20 minutes per missing heart, moved
        // back by the millisecond part (0 to 999) of the time elapsed. Example: 1 heart and a
        // 10:00 timestamp give about 10:40. A full counter returns the current time.
        if (heartNum < 3)
        {
            DateTime lastDateTime = DateTime.Parse(lastHeartRecoveryDateTime, CultureInfo.InvariantCulture);
            DateTime nowDateTime = DateTime.Now;
            TimeSpan span = nowDateTime.Subtract(lastDateTime);

            double minutes = span.TotalMinutes;

            int addNum = 3 - heartNum;
            DateTime resultDateTime = lastDateTime.AddMinutes(addNum * 20);
            resultDateTime = resultDateTime.AddMilliseconds(-span.Milliseconds);
            return resultDateTime;
        }
        else
        {
            return DateTime.Now;
        }
    }

    public static string GetNextRecoveryTimeText()
    {
        // Countdown to the next single heart from the timestamp plus 20 minutes; only the Minutes
        // and Seconds parts of the span are formatted, each padded to two digits.
        if (heartNum < 3)
        {
            DateTime lastDateTime = DateTime.Parse(lastHeartRecoveryDateTime, CultureInfo.InvariantCulture);
            DateTime toDateTime = lastDateTime.AddMinutes(20);

            DateTime nowDateTime = DateTime.Now;
            TimeSpan toSpan = toDateTime.Subtract(nowDateTime);

            return string.Format("{0:00}:{1:00}", toSpan.Minutes, toSpan.Seconds);
        }
        else
        {
            // With a full counter, shows the countdown from the latest reservation plus 20 minutes
            // while any heart is reserved, otherwise "00:00".
            if (provisionalUseHeartNum >= 1)
            {
                DateTime lastDateTime = DateTime.Parse(lastHeartProvisionalUseDateTime, CultureInfo.InvariantCulture);
                DateTime toDateTime = lastDateTime.AddMinutes(20);

                DateTime nowDateTime = DateTime.Now;
                TimeSpan toSpan = toDateTime.Subtract(nowDateTime);

                return string.Format("{0:00}:{1:00}", toSpan.Minutes, toSpan.Seconds);
            }
            else
            {
                return "00:00";
            }
        }
    }
}
