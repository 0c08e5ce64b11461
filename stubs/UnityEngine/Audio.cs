// Stands in for Unity's UnityEngine.AudioClip and AudioSource: a silent device that keeps its state
// (clip, volume, loop, whether it plays).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop, whereas Unity clears it when a non-looping clip
			// ends.
			isPlaying = clip != null;
		}

		// a one-shot plays beside the clip, silent here like Play
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
