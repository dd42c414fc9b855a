// Stand-in for the Unity engine: audio clips and sources, which print what they play instead of sounding.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// Every clip lasts this long.
		const float ClipLength = 1f;

		public AudioClip clip;
		bool playing;
		float endTime;

		// True from Play or PlayOneShot until a clip's length has passed, or Stop.
		public bool isPlaying
		{
			get { return playing && Time.time < endTime; }
		}

		public void Play()
		{
			Print(clip);
			playing = clip != null;
			endTime = Time.time + ClipLength;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Print(clip);
			if (clip == null)
			{
				return;
			}
			if (!isPlaying || Time.time + ClipLength > endTime)
			{
				playing = true;
				endTime = Time.time + ClipLength;
			}
		}

		static void Print(AudioClip clip)
		{
			System.Console.WriteLine("[audio] play " + (clip != null ? clip.name : "(no clip)"));
		}
	}
}
