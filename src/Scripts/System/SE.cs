/*
 * Plays sound effects through one persistent AudioSource created from a prefab. Init loads each
 * clip by its ID name into a list indexed by the ID value, and Play looks up that index. The
 * volume and the on/off switch are kept in statics across scenes.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (AudioSource))]
public class SE : MonoBehaviour
{
	// 出力
	private static GameObject go	= null;
	private static SE own			= null;

	// 音のリスト(IDの順)
	private static ArrayList soundList = new ArrayList ();

	// パラメータ(シーンをまたいで保持する)
	private static bool playSwitch	= true;
	private static float baseVolume	= 1.0f;


	private void Awake ()
	{
		DontDestroyOnLoad (this);
	}

	public static void Init ()
	{
		// Repeat calls do nothing once the prefab exists.
		if (go != null)
		{
			return;
		}

		go = (GameObject)Instantiate(Resources.Load("Prefabs/SE"));
		own = go.GetComponent<SE> ();

		soundList.Clear ();
		// Loads "SE/" plus the enum name for every ID from Click through univ1238, so each list
		// index matches (int)id.
		for (ID id = ID.Click; id <= ID.univ1238; id++)
		{
			soundList.Add (Resources.Load ("SE/" + id));
		}

		SetVolume (baseVolume);
	}

	// 指定した音を再生
	public static void Play (ID id)
	{
		if (own == null || !playSwitch)
		{
			return;
		}

		// 通信で受け取った範囲外の値も無視
		if ((int)id < 0 || (int)id >= soundList.Count)
		{
			return;
		}

		AudioClip audioClip = soundList [(int)id] as AudioClip;
		if (audioClip != null)
		{
			own.GetComponent<AudioSource> ().PlayOneShot (audioClip);
		}
	}

	// ﾎﾞﾘｭｰﾑの設定
	public static void SetVolume (float volume)
	{
		baseVolume = volume;

		if (own != null)
		{
			own.GetComponent<AudioSource> ().volume = baseVolume;
		}
	}

	public static void SetPlaySwitch (bool flag)
	{
		playSwitch = flag;

		if (!flag && own != null)
		{
			own.GetComponent<AudioSource> ().Stop ();
		}
	}

	// 通信でintとして送るので末尾にだけ追加すること
	public enum ID
	{
		/// <summary>
		/// Null is -1, which the range check in Play rejects, so it plays nothing.
		/// </summary>
		Null = -1,

		Click,
		MenuOK,
		MenuDisable,
		Deal,
		Mana,
		Damage,
		Death,
		Fire,
		Win,
		Lose,
		Success,
		CreateRoom,
		AntiMagicFieldAdd,
		AntiMagicFieldEffect,
		Talk,
		univ0010,
		univ1193,
		univ1238,
	}
}
