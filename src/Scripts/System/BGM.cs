/*
 * Plays background music through one AudioSource on a prefab instance that is kept across scene
 * loads, driven by static methods over static state. Init loads four clips and a per-track volume
 * factor, both indexed by the ID enum value. Play switches tracks at once. PlayWithFade and
 * StopWithFade call StartFade on the instance, whose Update runs a two-half fade: down to silence,
 * then swap or stop the clip, then up to the new track's level. The output volume is baseVolume
 * times the track factor, and playSwitch stops playback while keeping the clip.
 */
#define USE_LOG

using UnityEngine;
using System.Collections;


[RequireComponent (typeof (AudioSource))]
public class BGM : MonoBehaviour
{
	// 再生しているID
	private static ID playId		= ID.Null;

	// 調整音量
	private static ArrayList ajustVolume = new ArrayList ();

	// 出力
	private static GameObject go	= null;
	/// <summary>
	/// own is the BGM component on go. Static methods reach the instance-only StartFade and the
	/// AudioSource volume through it.
	/// </summary>
	private static BGM own			= null;
	
	// 音のリスト
	private static ArrayList soundList = new ArrayList ();

	// パラメータ	
	private static bool playSwitch	= true;
	private static float baseVolume	= 1.0f;


	private void Awake ()
	{
		// Passing the component keeps its whole GameObject, and with it the AudioSource, alive
		// across scene loads.
		DontDestroyOnLoad (this);
	}

	private void Update ()
	{
		// Only this instance's Update advances the static fade state, so fades progress only while
		// go exists.
		switch (fadeMode)
		{
		case 1: // フェードアウト中
			fadeTimer += Time.deltaTime;
			
			if (fadeTimer < fadeTime / 2f)
			{
				// Example: fadeTime 2 and timer 0.5 give a ratio of 0.5, so the volume is halfway
				// from fadeVolumeMaxOut down to 0.
				fadeVolumeRatio = fadeTimer / (fadeTime / 2f);
				GetComponent<AudioSource> ().volume = Mathf.Lerp (fadeVolumeMaxOut, fadeVolumeMin, fadeVolumeRatio);
			}
			else
			{
				// At the midpoint the volume is Lerp(min, maxIn, 0), which is silence. The new
				// track therefore starts silent and rises during the second half.
				fadeVolumeRatio = 0f;
				GetComponent<AudioSource> ().volume = Mathf.Lerp (fadeVolumeMin, fadeVolumeMaxIn, fadeVolumeRatio);
				
				if (fadePlayId != ID.Null) // 現在曲から切り替える場合は曲再生開始
				{
					ID id = fadePlayId;
					// fadePlayId is cleared before _Play, because _Play ignores any id equal to
					// fadePlayId and would not start the track otherwise.
					fadePlayId = ID.Null;
					_Play (id);
				}
				else // しかし曲がない場合は停止
				{
					fadePlayId = ID.Null;
					Stop ();
				}
				
				fadeMode = 2;
			}
			break;
			
		case 2: // フェードイン中
			fadeTimer += Time.deltaTime;
			
			if (fadeTimer < fadeTime)
			{
				// Example: fadeTime 2 and timer 1.5 give (1.5 - 1) / 1 = 0.5, halfway up to
				// fadeVolumeMaxIn.
				fadeVolumeRatio = (fadeTimer - fadeTime / 2f) / (fadeTime / 2f);
				GetComponent<AudioSource> ().volume = Mathf.Lerp (fadeVolumeMin, fadeVolumeMaxIn, fadeVolumeRatio);
			}
			else
			{
				// The volume is set to the exact target when time runs out, since the last Lerp
				// frame may stop short of it.
				GetComponent<AudioSource> ().volume = fadeVolumeMaxIn;
				fadeMode = 0;
			}
			break;
		}
	}

	// 最初から開始or要素対象の時間経過倍率で音量を絞る
	private void StartFade (ID id, float time)
	{
		fadeMode = 1;
		fadePlayId = id;
		fadeTime = time;
		
		// When nothing is playing, the fade-out half is skipped. For time 2 the timer starts at 1,
		// so the next Update reaches the midpoint and swaps at once.
		if (IsPlaying ())
		{
			fadeTimer = 0f;
		}
		else
		{
			fadeTimer = time / 2f;
		}
		
		if (playId != ID.Null)
		{
			// The index comes from the enum value, so Init must have filled ajustVolume first.
			fadeVolumeMaxOut = baseVolume * (float)ajustVolume [(int)playId];
		}
		
		if (id != ID.Null)
		{
			fadeVolumeMaxIn = baseVolume * (float)ajustVolume [(int)id];
		}
	}


	private static int fadeMode						= 0;			// 0 : なし    1 : フェードアウト    2 : フェードイン
	private static ID fadePlayId					= ID.Null;

	private static float fadeTime					= 0f;
	private static float fadeTimer					= 0f;

	private static float fadeVolumeRatio			= 0f;
	private static float fadeVolumeMin				= 0f;
	private static float fadeVolumeMaxOut			= 1f;
	private static float fadeVolumeMaxIn			= 1f;

	public static bool IsFade ()
	{
		return fadeMode != 0;
	}

	public static ID GetFadePlayId ()
	{
		return fadePlayId;
	}

	public static void Init ()
	{
		// Init does nothing while the instance exists, so repeated calls neither load a second
		// prefab nor reload the clips.
		if (go != null)
		{
			return;
		}

		// The prefab must carry a BGM component, otherwise own stays null and the volume and fade
		// calls fail.
		go = (GameObject)Instantiate(Resources.Load("Prefabs/BGM"));
		own = go.GetComponent<BGM> ();

		SetVolume (baseVolume);

		soundList.Clear ();
		// The order must match ID: Title 0, Matching 1, Game 2, Climax 3. These indices select
		// both the clip and its factor.
		soundList.Add (Resources.Load ("BGM/Title"));
		soundList.Add (Resources.Load ("BGM/Matching"));
		soundList.Add (Resources.Load ("BGM/Game"));
		soundList.Add (Resources.Load ("BGM/Climax"));

		ajustVolume.Clear ();
		// Each factor is 0.30, so with baseVolume 1 every track plays at 0.3.
		ajustVolume.Add (0.30f);
		ajustVolume.Add (0.30f);
		ajustVolume.Add (0.30f);
		ajustVolume.Add (0.30f);

		fadeMode = 0;
		fadePlayId = ID.Null;
	}

	public static void Destroy ()
	{
		if (go != null)
		{
			// With one argument this resolves to Unity's Object.Destroy, not to this parameterless
			// method.
			Destroy (go);
			go = null;
		}

		for (int i = 0; i < soundList.Count; i ++)
		{
			soundList [i] = null;
		}
		soundList.Clear();
	}


	public static ID GetPlayId ()
	{
		return playId;
	}

	public static void SetLoop (bool isLoop)
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			go.GetComponent<AudioSource> ().loop = isLoop;
		}
	}

	public static bool IsLoop ()
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			return go.GetComponent<AudioSource> ().loop;
		}

		return false;
	}


	
	public static void _Play (ID id)
	{
		if (id == ID.Null)
		{
			Stop ();
			return;
		}

		if (go != null && go.GetComponent<AudioSource> () != null && id != ID.Null)
		{
			AudioClip audioClip = (AudioClip)soundList [(int)id];
			
			// Does nothing when the requested clip is already assigned, so playing the current
			// track again does not restart it.
			if (audioClip != null && go.GetComponent<AudioSource> ().clip != audioClip)
			{
				// While a fade is heading to this id, the fade's midpoint will start the track, so
				// nothing is done here.
				if (fadePlayId != id)
				{
					playId = id;
					
					go.GetComponent<AudioSource> ().clip = audioClip;
					
					go.GetComponent<AudioSource> ().loop = true;
					
					// With the switch off, the clip is assigned but not started.
					// SetPlaySwitch(true) later starts it through Replay.
					if (playSwitch)
					{
						go.GetComponent<AudioSource> ().Play ();
					}
				}
			}
		}
	}
	
	// 指定した音を最初から再生
	public static void Play (ID id)
	{
		_Play (id);
		
		// The volume is applied after _Play so it uses the new playId's factor. During a fade,
		// Update sets the volume again on the next frame.
		_SetVolume ();
	}

	public static void PlayWithFade (ID id, float time)
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			if (id == ID.Null)
			{
				// Fading to ID.Null lowers the current track and then stops it at the midpoint.
				own.StartFade (id, time);
			}
			else
			{
				AudioClip audioClip = (AudioClip)soundList [(int)id];

				if (audioClip != null && go.GetComponent<AudioSource> ().clip != audioClip)
				{
					// A fade starts when the track differs from the current one or when nothing is
					// playing, and not when the same target is already fading in.
					if (playId != id || !IsPlaying ())
					{
						if (fadePlayId != id)
						{
							own.StartFade (id, time);
						}
					}
				}
			}
		}
	}
	
	// 指定した音を続きから再生
	public static void Replay ()
	{
		if (go != null && go.GetComponent<AudioSource> () != null && playSwitch)
		{
			go.GetComponent<AudioSource> ().Play ();
		}
	}
	
	// 再生を停止
	public static void Stop ()
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			playId = ID.Null;
			go.GetComponent<AudioSource> ().Stop ();
			// The clip is cleared so that a later _Play for the same track is not skipped by the
			// clip comparison.
			go.GetComponent<AudioSource> ().clip = null;
		}
	}
	
	/// <summary>
	/// Keeps the clip and playId so that Replay can play the same track again when the switch turns
	/// back on.
	/// </summary>
	private static void StopNoClipNull ()
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			go.GetComponent<AudioSource> ().Stop ();
		}
	}
	
	public static void StopWithFade (float time)
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			own.StartFade (ID.Null, time);
		}
	}

	
	// 再生中かどうか取得
	public static bool IsPlaying ()
	{
		if (go != null && go.GetComponent<AudioSource> () != null)
		{
			return go.GetComponent<AudioSource> ().isPlaying;
		}
		return false;
	}

	private static void _SetVolume ()
	{
		if (playId != ID.Null)
		{
			// Example: baseVolume 0.8 and factor 0.3 give an output volume of 0.24. With no track,
			// baseVolume is used directly.
			own.GetComponent<AudioSource> ().volume = baseVolume * (float)ajustVolume [(int)playId];
		}
		else
		{
			own.GetComponent<AudioSource> ().volume = baseVolume;
		}
	}
	
	// ﾎﾞﾘｭｰﾑの設定
	public static void SetVolume (float volume)
	{
		baseVolume = volume;

		_SetVolume ();
	}
	
	// ﾎﾞﾘｭｰﾑを取得
	public static float GetVolume ()
	{
		return baseVolume;
	}

	// 現在の出力ボリュームを取得
	public static float GetPlayVolume ()
	{
		if (go != null)
		{
			AudioSource audioSource = go.GetComponent<AudioSource>();
			if (audioSource != null)
			{
				return audioSource.volume;
			}
		}
		
		return 0f;
	}
	
	public static void SetPlaySwitch (bool flag)
	{
		playSwitch = flag;
		
		if (flag)
		{
			// Replay does nothing if go is missing. With no clip assigned, Play has nothing to
			// output.
			if (!IsPlaying())
			{
				Replay ();
			}
		}
		else
		{
			if (IsPlaying())
			{
				// クリップがnullにならないようにする
				StopNoClipNull ();
			}
		}
	}
	
	public static bool IsPlaySwitch ()
	{
		return playSwitch;
	}

	public enum ID
	{
		/// <summary>
		/// Null is -1 so that real tracks start at 0, matching the list indices. Null is checked
		/// before any indexing.
		/// </summary>
		Null = -1,

		Title,
		Matching,
		Game,
		Climax,
	}
}
