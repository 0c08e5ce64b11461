/*
 * Keeps a list of NetworkPlayerData entries keyed by guid and fills CardGlobal.playerDataOwn and
 * playerDataOpponent from it, stepping the GlobalRPC modes that the comments tie to animations.
 * Entries are created locally or through legacy Unity networking RPCs. The Set methods create
 * missing entries, so Add and Set calls may arrive in either order. InitOffline builds the player
 * plus a CPU opponent with no network. As host, OnServerInitialized creates the own entry and
 * OnPlayerConnected sends the list to the joining client; as client, OnConnectedToServer
 * broadcasts its own details and polls until both entries exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetworkPlayerManager : MonoBehaviour
{
    #region UnityMethod

    public static NetworkPlayerManager own;

    void Start()
    {
        own = this;

        Rect screenAreaRect = GUIHelper.GetScreenAreaRect();
        // A 200×95 rectangle against the right edge, 105 px from the top.
        windowRect = new Rect(screenAreaRect.width - 200, 105, 200, 95);
    }

    void OnGUI()
    {
    }

    #endregion

    #region PlayerData_List

    private Rect windowRect;
    public bool isDisplayGUI;

    List<NetworkPlayerData> playerDataList = new List<NetworkPlayerData>();

    void MakeWindow(int id)
    {
        GUILayout.BeginVertical();
        foreach (NetworkPlayerData data in playerDataList)
        {
            string display = data.name;
            GUILayout.Label(display);
        }
        GUILayout.EndVertical();
    }

    #endregion

    #region Disconnect

    public void InitOffline()
    {
        playerDataList = new List<NetworkPlayerData>();
 
        // 自分のプレイヤーデータを作成
        string guidOwn = Network.player.guid;
        AddPlayerData(guidOwn);
        SetPlayerDataName(guidOwn, CardGlobal.playerName);
        SetPlayerDataIPPort(guidOwn, Network.player.ipAddress, Network.player.port);
        CardGlobal.playerDataOwn = GetPlayerData(guidOwn);
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.WaitJoinOpponent);

        // CPUの名前を作成
        string guidOpponent = System.Guid.NewGuid().ToString(); 
        // The CPU gets a random guid so it never matches Network.player.guid.
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartInitPlayerData);
        AddPlayerData(guidOpponent);
        CardGlobal.playerDataOpponent = GetPlayerData(guidOpponent);
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishInitPlayerData); // OnGUI 用
        GlobalRPC.SetModeOpponent(GlobalRPC.Mode.StartInitPlayerData); // アニメーション用
        SetPlayerDataName(guidOpponent, "CPU");
        // The CPU shares the local address and port, so GetPlayerDataGuid for that address returns
        // the player's own guid, which was added first.
        SetPlayerDataIPPort(guidOpponent, Network.player.ipAddress, Network.player.port);
        GlobalRPC.SetModeOpponent(GlobalRPC.Mode.FinishInitPlayerData); // アニメーション用
    }

    #endregion

    #region Server

    /// <summary>
    /// Unity calls this on the host when the server starts; the playerDataOwn set here is reset
    /// later in OnPlayerConnected.
    /// </summary>
    void OnServerInitialized()
    {
        // プレイヤーデータを作る
        string guid = Network.player.guid;
        AddPlayerData(guid);

        // プレイヤー情報を設定
        SetPlayerDataName(guid, CardGlobal.playerName);
        SetPlayerDataIPPort(guid, Network.player.ipAddress, Network.player.port);
        CardGlobal.playerDataOwn = GetPlayerData(guid);

        // 出現アニメーション用
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.WaitJoinOpponent);
    }

    #endregion

    #region Client

    void OnConnectedToServer()
    {
        // 名前のデータ交換開始
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartInitPlayerData);

        // プレイヤー情報を設定
        GetComponent<NetworkView>().RPC("SetPlayerDataName", RPCMode.All, Network.player.guid, CardGlobal.playerName);
        // This call and the name RPC before it use RPCMode.All, so they also run locally and
        // create the client's own entry through the Set methods' insert path.
        GetComponent<NetworkView>().RPC("SetPlayerDataIPPort", RPCMode.All, Network.player.guid, Network.player.ipAddress, Network.player.port);

		// 自分と相手のプレイヤーデータができるのを待つ
        StartCoroutine(SetupPlayerDataOwnOpponent());
    }

    IEnumerator SetupPlayerDataOwnOpponent()
    {
        while(true)
        {
            // 自分のプレイヤーデータを取得
            string guid = Network.player.guid;
            // Called every frame until both entries are found; the opponent's entry arrives
            // through the host's AddPlayerData and Set RPCs.
            NetworkPlayerData data = GetPlayerData(guid);

            // 自分のプレイヤーデータ
            if(CardGlobal.playerDataOwn == null)
            {
                if(data != null)
                {
                    CardGlobal.playerDataOwn = data;
                }
            }

            // 相手のプレイヤーデータ
            List<NetworkPlayerData> dataOthers = GetPlayerDataOthers(guid);
            // Each reference is assigned only while it is null, so a value already set before the
            // coroutine runs is kept. The opponent is the first entry whose guid differs from the
            // local one.
            if(CardGlobal.playerDataOpponent == null)
            {
                if(dataOthers.Count > 0)
                {
                    CardGlobal.playerDataOpponent = dataOthers[0];
                }
            }

            // 自分と相手が取れたら完了
            if(CardGlobal.playerDataOwn != null &&
               CardGlobal.playerDataOpponent != null)
            {
                break;
            }

            yield return null;
        }

        // 完了
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishInitPlayerData);
    }

    public void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        // RPC モードを切断に設定
        GlobalRPC.modeOwn = GlobalRPC.Mode.Disconnect;
        GlobalRPC.modeOpponent = GlobalRPC.Mode.Disconnect;

        // プレイヤーデータをクリア
        playerDataList.Clear();
    }

    void OnPlayerConnected(NetworkPlayer player)
    {
        // 古いプレイヤーデータ
        if(CardGlobal.playerDataOpponent != null)
        {
            // Drops the previous opponent's entry so the list holds only the host before it is
            // sent to the new player.
            RemovePlayerData(CardGlobal.playerDataOpponent.guid);
        }

        // カード選択解除
        CardGlobal.playerDataOwn.Reset();
        CardGlobal.playerDataOpponent = null;

        // RPC モードを初期化
        GlobalRPC.modeOwn = GlobalRPC.Mode.Null;
        GlobalRPC.modeOpponent = GlobalRPC.Mode.Null;

        // ネットワークモードをネットワーク対戦にセット
        GlobalRPC.networkMode = GlobalRPC.NetworkMode.Online;

        // 自分(ホスト)のプレイヤー情報を設定
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartInitPlayerData);
        // Sends each existing entry only to the joining player, as an Add followed by name and
        // address.
        foreach (NetworkPlayerData data in playerDataList)
        {
            GetComponent<NetworkView>().RPC("AddPlayerData", player, data.guid);
            GetComponent<NetworkView>().RPC("SetPlayerDataName", player, data.guid, data.name);
            GetComponent<NetworkView>().RPC("SetPlayerDataIPPort", player, data.guid, data.ipAddress, data.port);
        }

        // 接続してきたプレイヤーのプレイヤーデータを作成
        AddPlayerData(player.guid);
        // RPCMode.Others reaches every client including the new one, but not the host, which added
        // the entry locally just above.
        GetComponent<NetworkView>().RPC("AddPlayerData", RPCMode.Others, player.guid);

        // アニメーション用
        CardGlobal.playerDataOpponent = GetPlayerData(player.guid);
        GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishInitPlayerData);
    }

    /// <summary>
    /// Any client leaving removes its RPCs, objects and entry on all peers, then ends the whole
    /// session with Network.Disconnect.
    /// </summary>
    void OnPlayerDisconnected(NetworkPlayer player)
    {
        // RPC の処理を削除しないと
        // プレイヤーがいなくなったときに Error になる
        Network.RemoveRPCs(player);

        // 切断したプレイヤーのオブジェクトを削除
        Network.DestroyPlayerObjects(player);

        // プレイヤーデータから削除
        GetComponent<NetworkView>().RPC("RemovePlayerData", RPCMode.All, player.guid);

        // 切断
        Network.Disconnect();
    }

    #endregion

    #region RPC

    [RPC]
    void AddPlayerData(string guid)
    {
        // Duplicate guids are ignored, so repeated AddPlayerData calls keep one entry.
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid == guid)
            {
                // すでに登録済み
                return;
            }
        }

        NetworkPlayerData newData = new NetworkPlayerData();
        newData.guid = guid;
        playerDataList.Add(newData);
    }

    [RPC]
    void RemovePlayerData(string guid)
    {
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid == guid)
            {
                // 削除
                playerDataList.Remove(data);
                // Stops right after Remove, because continuing the foreach over the modified list
                // would throw; only the first match is removed.
                break;
            }
        }
    }

    [RPC]
    void SetPlayerDataName(string guid, string name)
    {
        bool existData = false;
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid == guid)
            {
                data.name = name;
                existData = true;
                break;
            }
        }
        // Upsert: when no entry has the guid, a new one is created with only the name filled.
        if (!existData)
        {
            NetworkPlayerData newData =new NetworkPlayerData();
            newData.guid = guid;
            newData.name = name;
            playerDataList.Add(newData);
        }
    }

    [RPC]
    void SetPlayerDataIPPort(string guid, string externalIP, int externalPort)
    {
        bool existData = false;
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid == guid)
            {
                data.ipAddress = externalIP;
                data.port = externalPort;
                existData = true;
                break;
            }
        }
        // Same upsert as SetPlayerDataName, filling only address and port.
        if (!existData)
        {
            NetworkPlayerData newData =new NetworkPlayerData();
            newData.guid = guid;
            newData.ipAddress = externalIP;
            newData.port = externalPort;
            playerDataList.Add(newData);
        }
    }

    #endregion
    
    #region GetPlayerData

    private NetworkPlayerData GetPlayerData(string guid)
    {
        // 自分のプレイヤーデータを取得
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid == guid)
            {
                return data;
            }
        }
        // Linear search that returns null when the guid is unknown.
        return null;
    }

    private List<NetworkPlayerData> GetPlayerDataOthers(string guid)
    {
        // 自分以外のプレイヤーデータリストを取得
        List<NetworkPlayerData> playerDataListOthers = new List<NetworkPlayerData>();
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid != guid)
            {
                playerDataListOthers.Add(data);
            }
        }
        // A fresh list each call, empty when only the given guid is stored.
        return playerDataListOthers;
    }

    /// <summary>
    /// Returns the guid of the first entry matching both address and port, or null.
    /// </summary>
    public string GetPlayerDataGuid(string ipAddress, int port)
    {
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.ipAddress == ipAddress && data.port == port)
            {
                return data.guid;
            }
        }
        return null;
    }

    public string GetPlayerDataName(string guid)
    {
        foreach (NetworkPlayerData data in playerDataList)
        {
            if (data.guid == guid)
            {
                return data.name;
            }
        }
        return null;
    }

    #endregion
}
